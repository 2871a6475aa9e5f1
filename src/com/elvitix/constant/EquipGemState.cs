namespace com.elvitix.constant
{
    /// <summary>
    /// The state of an equipment's gem hole (AffixModel gem hole list): 0 is no hole there.
    /// </summary>
    public enum EquipGemState
    {
        EquipGemState_NoGemHole = 0,
    }
}
