namespace com.elvitix.mo.message
{
    /// <summary>
    /// Hero attributes: the combat attributes are 110000 plus the number in their name
    /// (cri_pro_1 is 110001), the key the tables and the Dictionary name them by; the hero's own
    /// values (level, experience, stars, ...) follow from 100.
    /// </summary>
    public enum HeroAttType
    {
        hero_none = 0,
        cri_pro_1 = 110001,
        cri_hurt_2 = 110002,
        patt_3 = 110003,
        matt_4 = 110004,
        normal_skill_effect_5 = 110005,
        finish_skill_effect_6 = 110006,
        hurt_boost_7 = 110007,
        toughness_8 = 110008,
        parry_value_9 = 110009,
        parry_pro_10 = 110010,
        pdef_11 = 110011,
        mdef_12 = 110012,
        miss_pro_13 = 110013,
        quick_14 = 110014,
        att_light_15 = 110015,
        att_fire_16 = 110016,
        att_nature_17 = 110017,
        att_dark_18 = 110018,
        att_ice_19 = 110019,
        def_light_20 = 110020,
        def_fire_21 = 110021,
        def_nature_22 = 110022,
        def_dark_23 = 110023,
        def_ice_24 = 110024,
        hp_25 = 110025,
        healed_26 = 110026,
        blood_27 = 110027,
        mp_recover_30 = 110030,
        mp_save_31 = 110031,
        mp_32 = 110032,
        max_mp_35 = 110035,
        attack_36 = 110036,
        def_37 = 110037,
        pro_hurt_38 = 110038,
        hitrate_pro_39 = 110039,
        pre_pro_40 = 110040,
        hero_lv = 100,
        hero_exp = 101,
        hero_star = 102,
        hero_skillLevel = 103,
        hero_skillpoint = 104,
        hero_starMap = 105,
        cur_hp_percent = 106,
        cur_mp = 107,
    }
}
