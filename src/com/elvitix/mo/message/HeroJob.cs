namespace com.elvitix.mo.message
{
    /// <summary>
    /// A hero's job as an equipment's job requirement names it. job_general_3 is the general job
    /// that fits every hero and every equipment, the value JobType.None has.
    /// </summary>
    public enum HeroJob
    {
        job_general_3 = 0,
    }
}
