namespace com.elvitix.mo.message
{
    /// <summary>
    /// The indexes of a hero's effect list (HeroBase.Effects), as the equipment suggestion reads
    /// it: hero_job holds the hero's job.
    /// </summary>
    public enum HeroEffect
    {
        hero_job = 0,
    }
}
