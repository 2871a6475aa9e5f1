/*
 * Static helpers for an NGUI-based Unity interface. They turn numbers, attribute values and counts
 * into display strings, pick colors and NGUI color tags, and map quality, rarity, job and item
 * data to sprite names. They also measure how far one screen pixel reaches in a transform's space,
 * and check player text against keyword tables, emoji and name rules. No fields are kept, so calls
 * can come in any order; inputs come only from arguments, Camera and Transform data, and rows read
 * through TableManager. Some methods build on others: AttrValueType drives the percent-or-plain
 * choice, FormatAttValue feeds the colored wrappers, the HXColor overloads lead into the
 * three-integer form, StrFilter_Chat loops over GetStrFilter and IsContainsEmoji gates
 * filterEmoji.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Security;
using System.Text;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using System.Text.RegularExpressions;

public class Formatter
{
    /// <summary>
    /// Builds a permutation of 1..limit that depends only on seed, so the same seed and limit
    /// always give the same order; limit below 1 gives null and limit 1 gives {1}.
    /// </summary>
    public static int[] UnexpectedOrders(int seed, int limit)
    {
        if (limit < 1)
            return null;
        if (limit == 1)
            return new int[] { 1 };

        // Starts from the identity order 1..limit, and only swaps follow, so the result always
        // holds each of 1..limit exactly once.
        int[] result = new int[limit];
        for (int i = 0; i < result.Length; ++i)
        {
            result[i] = i + 1;
        }

        if (limit > 1)
        {
            // Only every third slot (0, 3, 6, ...) picks a swap partner; other slots move only
            // when picked. Trace with seed 0, limit 4: at i 0 idx is 0, no swap; at i 3 idx is (3
            // << 17 | 3 << 3) % 4 = 393240 % 4 = 0, so slots 3 and 0 swap, giving {4, 2, 3, 1}.
            for (int i = 0; i < result.Length; i += 3)
            {
                // By precedence this is (seed ^ (i << 17)) | (seed << (i * 3)) | ((seed + i) << i)
                // | seed; shifts drop high bits, so the value is often negative.
                int idx = (seed ^ i << 17) | seed << i * 3 | seed + i << i | seed;
                if (idx < 0)
                {
                    // A negative idx is brought into 0..limit-1 with long arithmetic so adding
                    // int.MaxValue cannot overflow; the modulo after it then leaves the value
                    // unchanged.
                    idx = (int)(((long)int.MaxValue + idx + 2) % limit);
                }
                idx %= limit;
                if (idx != i)
                {
                    // Swaps by adding and subtracting, with no temporary; entries never exceed
                    // limit, so the sum stays in int range.
                    result[i] += result[idx];
                    result[idx] = result[i] - result[idx];
                    result[i] = result[i] - result[idx];
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 将世界坐标系的1px距离转化到本地坐标系的距离
    /// </summary>
    public static float FactorToPixel(Camera cam, Transform trans, Vector3 localPos = new Vector3())
    {

        // Unity's bool test on trans is false for a null or destroyed transform; then localPos is
        // taken as a world position and no matrix is applied.
        Vector3 w = trans ? trans.localToWorldMatrix.MultiplyPoint(localPos) : localPos;

        // The screen point's z holds the depth from the camera, so stepping one pixel right and
        // converting back lands on the same depth plane.
        Vector3 screenPos = cam.WorldToScreenPoint(w);
        Vector3 offsetPos = cam.ScreenToWorldPoint(screenPos + Vector3.right);
        // Brings the one-pixel step back into local space, so its distance from localPos is local
        // units per screen pixel.
        Vector3 v2 = !trans ? offsetPos : trans.worldToLocalMatrix.MultiplyPoint(offsetPos);

        float l1 = Vector3.Distance(v2, localPos);

        // Returns pixels per local unit, the reciprocal, so 0.5 local units per pixel gives 2;
        // !(l1 > 0f) also catches NaN and returns 0 instead of dividing by zero.
        return !(l1 > 0f) ? 0f : 1f / l1;
    }

    /// <summary>
    /// 将本地坐标系的1px距离转化到世界坐标系的距离
    /// </summary>
    public static float FactorFromPixel(Camera cam, Transform trans, Vector3 localPos = new Vector3())
    {
        Vector3 worldPos = trans ? trans.localToWorldMatrix.MultiplyPoint(localPos) : localPos;

        Vector3 screenPos = cam.WorldToScreenPoint(worldPos);
        Vector3 offsetPos = cam.ScreenToWorldPoint(screenPos + Vector3.right);
        Vector3 v2 = !trans ? offsetPos : trans.worldToLocalMatrix.MultiplyPoint(offsetPos);

        // Same steps as FactorToPixel, but returns the raw distance, local units per screen pixel,
        // without inverting it.
        float l1 = Vector3.Distance(v2, localPos);
        return l1;

    }

    public static float FactorToSceneViewPixel(Transform trans, Vector3 localPos = new Vector3())
    {
        // Returns 0 whatever the arguments.
        return 0;
    }

    public static float FactorFromSceneViewPixel(Transform trans, Vector3 localPos = new Vector3())
    {
        // Also returns 0 for any input.
        return 0;
    }

    public static bool UseTextureSize(UISprite uiSprite)
    {
        // Returns false without touching the widget when the sprite or its atlas is missing or
        // destroyed, or the atlas has no sprite of that name; otherwise it copies the atlas
        // sprite's pixel size onto the widget.
        if (!uiSprite || !uiSprite.atlas)
            return false;

        var sprite = uiSprite.atlas.GetSprite(uiSprite.spriteName);
        if (sprite == null)
        {
            return false;
        }

        uiSprite.width = sprite.width;
        uiSprite.height = sprite.height;

        return true;
    }

    /// <summary>
    /// 浮点数四舍五入为整数
    /// </summary>
    public static int RoundValue(float x)
    {
        // Mathf.RoundToInt rounds halves to the even integer, so 2.5 gives 2 and 0.5 gives 0.
        int num = Mathf.RoundToInt(x);
        // Any non-negative input that rounds to 0 is raised to 1, so 0, 0.3 and 0.5 all give 1,
        // while negatives such as -0.3 stay 0.
        if (x >= 0 && num == 0)
        {
            num += 1;
        }
        return num;
    }

    /// <summary>
    /// 格式化分数型数字，语义为 cur/max
    /// </summary>
    public static string FormatFractionNum(int cur, int max)
    {
        // Passes no colors, so the result carries no tag.
        return FormatFractionNum(cur, max, null, null, null);
    }

    public static string FormatFractionNum(int cur, int max, string ltColor, string lteColor, string gtColor)
    {
        // The color is chosen by comparing cur with max: below, equal or above. A null or empty
        // color adds no tag and no closing "[-]", and string.Format prints a null argument as
        // nothing.
        string matchColor = cur < max ? ltColor : (cur == max ? lteColor : gtColor);
        return string.Format("{0}{2}/{1}{3}", matchColor, cur, max, !string.IsNullOrEmpty(matchColor) ? "[-]" : string.Empty);
    }

    // 根据属性类型分类属性值单位类型，以决定属性值的格式化展示方式。
    public static NumType AttrValueType(HeroAttType type)
    {
        // The listed types are shown as percentages (NumType.p100), so their values are fractions
        // such as 0.25; any type not listed is normal.
        switch (type)
        {
            case HeroAttType.cri_pro_1:
            case HeroAttType.cri_hurt_2:
            case HeroAttType.normal_skill_effect_5:
            case HeroAttType.finish_skill_effect_6:
            case HeroAttType.toughness_8:
            case HeroAttType.parry_pro_10:
            case HeroAttType.miss_pro_13:
            case HeroAttType.quick_14:
            case HeroAttType.healed_26:
            case HeroAttType.blood_27:
            case HeroAttType.mp_recover_30:
            case HeroAttType.hitrate_pro_39:
            case HeroAttType.pre_pro_40:
                return NumType.p100;
            default:
                return NumType.normal;
        }
    }

    // 格式化浮点数到特定的精度
    public static float FixedValue(float valX, float deePrecision)
    {
        // Rounds up to the next multiple of deePrecision: 1.23 with 0.1 gives Ceil(12.3) = 13,
        // times 0.1, about 1.3. Float products can be off in the last digits, and negatives round
        // toward zero because Ceil goes toward positive.
        return Mathf.Ceil(valX * (1f / deePrecision)) * deePrecision;
    }

    public static float FixedAttValue(HeroAttType type, float val, out NumType unit)
    {
        // The step shrinks with the value, so small values keep more digits. Percent values step
        // by 0.01 from 1 up, 0.001 from 0.1 and 0.0001 below that; plain values step by 1 from 100
        // up, 0.1 from 10 and 0.01 below that. Every branch rounds up, so plain 12.34 gives 12.4.
        unit = AttrValueType(type);
        if (unit == NumType.p100)
        {
            if (val >= 1f)
            {
                return Mathf.Ceil(val * 100) * 0.01f;
            }
            else if (val >= 0.1f)
            {
                return Mathf.Ceil(val * 1000) * 0.001f;
            }
            else
            {
                return Mathf.Ceil(val * 10000) * 0.0001f;
            }
        }
        else
        {
            if (val >= 100)
            {
                return Mathf.Ceil(val);
            }
            else if (val >= 10)
            {
                return Mathf.Ceil(val * 10) * 0.1f;
            }
            else
            {
                return Mathf.Ceil(val * 100) * 0.01f;
            }
        }
    }

    /// <summary>
    /// 格式化属性数字
    /// </summary>
    public static string FormatAttValue(HeroAttType type, float val)
    {
        // Percent bands match FixedAttValue, but plain values switch to whole numbers only from
        // 1000, and the "%" formats multiply by 100. Trace percent 0.1234: Ceil(123.4) = 124,
        // times 0.001 is 0.124, which "0.#%" prints as "12.4%".
        NumType unit = AttrValueType(type);
        if (unit == NumType.p100)
        {
            if (val >= 1)
            {
                var percent = Mathf.Ceil(val * 100) * 0.01f;
                return percent.ToString("0%");
            }
            else if (val >= 0.1)
            {
                var percent = Mathf.Ceil(val * 1000) * 0.001f;
                return percent.ToString("0.#%");
            }
            else
            {
                var percent = Mathf.Ceil(val * 10000) * 0.0001f;
                return percent.ToString("0.##%");
            }
        }

        if (val >= 1000)
        {
            var num = Mathf.Ceil(val);
            return num.ToString("0");
        }
        else if (val >= 10)
        {
            var num = Mathf.Ceil(val * 10) * 0.1f;
            return num.ToString("0.#");
        }
        else
        {
            // Values below 10, negatives included, keep up to two decimals: 3.141 gives
            // Ceil(314.1) = 315, printed as "3.15".
            return (Mathf.Ceil(val * 100) * 0.01f).ToString("0.##");
        }
    }

    public static string FormatAttValueWithColor(HeroAttType type, float val, float baseVal = 1f)
    {
        // baseVal picks the tag from AttColorHX's ratio bands, and "[-]" closes it, giving
        // "[rrggbb]value[-]".
        return AttColorHX(baseVal) + FormatAttValue(type, val) + "[-]";
    }

    public static string FormatAttValueWithColor2(HeroAttType type, float val, float baseVal = 1f)
    {
        // Same wrapping, using AttColorHX2's tags.
        return AttColorHX2(baseVal) + FormatAttValue(type, val) + "[-]";
    }

    public static Color AttColor(float r)
    {
        // Three bands on r: below 1, from 1 up to 1.24, and 1.24 or more; AttColor2 and both HX
        // methods use the same cut points.
        if (r < 1f)
        {
            return new Color(0.08627f, 0.011764f, 0f);
        }
        else if (r < 1.24f)
        {
            return new Color(1f, 0.97254f, 0f);
        }
        else
        {
            return new Color(0.8549f, 0.3686f, 0f);
        }
    }

    public static Color AttColor2(float r)
    {
        if (r < 1f)
        {
            return new Color(0.36862746f, 0.79607844f, 0.92156863f, 1f);
        }
        else if (r < 1.24f)
        {
            return new Color(0.5372549f, 0.36862746f, 0.92156863f, 1f);
        }
        else
        {
            return new Color(0.99607843f, 0.27450982f, 0.40784314f, 1f);
        }
    }

    /// <summary>
    /// Same bands as AttColor, returned as NGUI tags; the two upper bands return the same tag.
    /// </summary>
    public static string AttColorHX(float r)
    {
        if (r < 1f)
        {
            return "[160300]"; //dark brown
        }
        else if (r < 1.24f)
        {
            return "[fff800]"; //yellow
        }
        else
        {
            return "[fff800]";
        }
    }

    /// <summary>
    /// The two upper bands share one tag here too.
    /// </summary>
    public static string AttColorHX2(float r)
    {
        if (r < 1f)
        {
            return "[5ecbeb]"; // teal1 
        }
        else if (r < 1.24f)
        {
            return "[895eeb]";
        }
        else
        {
            return "[895eeb]"; //purple2
        }
    }

    public static Color HashColor(object o, float minR = 0.1f, float minG = 0.1f, float minB = 0.1f)
    {
        // A null object hashes as 0, so all three channels sit at their minimums.
        int hash = o != null ? o.GetHashCode() : 0;

        // The low 24 bits of the hash become the R, G and B bytes, each raised to at least its
        // minimum, and higher bits are ignored. Low bytes 255, 0 and 128 give r 1, g 0.1 and b
        // about 0.502; the three-argument Color constructor sets alpha to 1.
        float r = Mathf.Max(minR, ((hash & 0x00FF0000) >> 16) / 255f);
        float g = Mathf.Max(minG, ((hash & 0x0000FF00) >> 8) / 255f);
        float b = Mathf.Max(minB, ((hash & 0x000000FF) >> 0) / 255f);

        return new Color(r, g, b);
    }

    public static Color ParseColor(int clr)
    {
        // Same byte split as HashColor but without minimums; bits above the low 24 are dropped,
        // and alpha is 1.
        float r = ((clr & 0x00FF0000) >> 16) / 255f;
        float g = ((clr & 0x0000FF00) >> 8) / 255f;
        float b = ((clr & 0x000000FF) >> 0) / 255f;
        return new Color(r, g, b);
    }

    public static Color GemColor(int gemId)
    {
        // Ids 1 to 5 share one alpha; any other id, 0 included, gives Color.grey.
        switch (gemId)
        {
            case 1:
                return new Color(1f, 0.5372549f, 0.7176471f, 0.9019608f);
            case 2:
                return new Color(0.53333336f, 0.972549f, 0.77254903f, 0.9019608f);
            case 3:
                return new Color(0.5294118f, 0.74509805f, 1f, 0.9019608f);
            case 4:
                return new Color(1f, 0.827451f, 0.6431373f, 0.9019608f);
            case 5:
                return new Color(0.76862746f, 0.6431373f, 1f, 0.9019608f);
        }
        return Color.grey;
    }


    public static string HXColor(int X)
    {
        // Setting bit 24 forces seven hex digits, and dropping the first one always leaves exactly
        // six zero-padded lowercase digits: 0xFF becomes 0x10000FF, then "10000ff", then "0000ff".
        return (X & 0x00FFFFFF | 0x01000000).ToString("x").Substring(1);
    }

    /// <summary>
    /// 实数转16进制字符串，适用于用来表示颜色
    /// </summary>
    public static string HXColor(int R, int G, int B)
    {
        // Components must lie in 0 to 255; nothing masks them, so a larger value overlaps the next
        // byte.
        return ((R << 16) | (G << 8) | B | 0x01000000).ToString("x").Substring(1);
    }

    public static string HXColorF(float fr, float fg, float fb)
    {
        // Channels are truncated, not rounded: 0.5 gives 127 ("7f") and 1 gives 255.
        int R = (int)(255 * fr), G = (int)(255 * fg), B = (int)(255 * fb);
        return HXColor(R, G, B);
    }

    public static string HXColor(Color cl)
    {
        // Alpha is ignored.
        return HXColorF(cl.r, cl.g, cl.b);
    }

    public static void CopyDic<T, K>(Dictionary<T, K> From, Dictionary<T, K> To)
    {
        // Keys already in To are overwritten, new keys are added, and keys found only in To are
        // left as they are.
        foreach (var k in From.Keys)
        {
            To[k] = From[k];
        }
    }

    public static string FormatHeroAttribute(int attType, string formater, params float[] values)
    {
        // Joining with string.Empty turns a null template into "", so the Contains and Replace
        // calls below do not throw.
        string host = string.Empty + formater;
        string attName = string.Empty;
        if (host.Contains("attribute"))
        {
            attName = MainToolkit.LookUpDictionary(attType);
            host = host.Replace("attribute", attName);
        }

        for (int i = 0; i < values.Length; ++i)
        {
            string key = "value" + i;
            // "valueN%" is checked first, so the plain rule never replaces only its front. As a
            // percent, 0.123 rounds up to 0.13 and prints "13%"; as a plain number, 4.2 rounds up
            // to 5. Placeholders with no matching value stay in the text.
            if (host.Contains(key + "%"))
            {
                float val = Mathf.Ceil(values[i] * 100) / 100f;
                host = host.Replace(key + "%", string.Format("{0:0%}", val));
            }
            else if (host.Contains(key))
            {
                float val = Mathf.CeilToInt(values[i]);
                host = host.Replace(key, string.Format("{0:0}", val));
            }
        }
        return host;
    }
    public static string FormatHeroAttrAuto(int attType, string formater, params float[] values)
    {
        string host = string.Empty + formater;
        string attName = string.Empty;
        if (host.Contains("attribute"))
        {
            attName = MainToolkit.LookUpDictionary(attType);
            host = host.Replace("attribute", attName);
        }

        for (int i = 0; i < values.Length; ++i)
        {
            string key = "value" + i;
            if (host.Contains(key))
            {
                // Here the attribute's NumType decides the form, not a "%" in the template, so for
                // a p100 type "value0" prints as a percent; attType must map onto a HeroAttType
                // for this cast.
                if (Formatter.AttrValueType((HeroAttType)attType) == NumType.p100)
                {
                    float val = values[i];
                    val = Mathf.Ceil(val * 100) / 100f;
                    host = host.Replace(key, string.Format("{0:0%}", val));
                }
                else
                {
                    float val = Mathf.CeilToInt(values[i]);
                    host = host.Replace(key, string.Format("{0:0}", val));
                }
            }
        }

        return host;
    }

    /// <summary>
    /// 安全截取字符串， 防止 IndexOutRange 异常
    /// </summary>
    public static string WrapNum(int count, string format, params object[] args)
    {
        // Formats first, then keeps at most count characters: count 3 with "{0}" and 12345 gives
        // "123", and a shorter result comes back whole.
        string res_s = string.Format(format, args);
        return res_s.Substring(0, Mathf.Min(res_s.Length, count));
    }

    public static string ReflectLevelBoxSpr(int lv)
    {
        return ReflectLevelBoxSpr(lv, false);
    }

    public static string ReflectLevelBoxSpr(int lv, bool tableqly)
    {
        // Without the table lookup the name is built from lv; with it, the HeroQuality row for lv
        // supplies boxSprite.
        if (!tableqly)
        {
            return "heroheadhighlight_lv" + lv;
        }
        HeroQuality data = TableManager.GetInstance().GetData<HeroQuality>(lv);
        string name = data.boxSprite;
        return name;
    }

    public static int Quality2Rarity(int quality)
    {
        //会出现没有找到的情况
        HeroQuality qualityData = TableManager.GetInstance().GetData<HeroQuality>(quality);
        // A missing quality row falls back to rarity 1.
        return qualityData != null ? qualityData.rarity : 1;
    }

    public static string ReflectGradeIcon(int lv)
    {
        return "Spr_Grade" + lv;
    }

    /// <summary>
    /// 将ItemBase的颜色类型替换
    /// </summary>
    public static string ReflectItemBaseBoxSpr(ItemBase itembase)
    {
        // Equipment with quality above 4 and sub-type 1, 2 or 3 returns here and never reaches the
        // suit check. For sub-types 2 and 3, quality <= 5 can only mean quality 5, which gives the
        // same name as the general rule. Type 1, quality 3 with a suit type above 0 gets
        // "suithightlight"; type 1, quality 6, sub-type 2 gets "heroheadhighlight_lv6".
        if (itembase.type == 1 && itembase.quality > 4)
        {
            //装备
            switch (itembase.subType)
            {
                case 1:
                    return "heroheadhighlight_lv" + itembase.quality;
                case 2:
                    if (itembase.quality <= 5)
                    {
                        return "heroheadhighlight_lv5";
                    }
                    else
                    {
                        return "heroheadhighlight_lv" + itembase.quality;
                    }
                case 3:
                    if (itembase.quality <= 5)
                    {
                        return "heroheadhighlight_lv5";
                    }
                    else
                    {
                        return "heroheadhighlight_lv" + itembase.quality;
                    }
            }
        }
        // An equipment (type 1) that belongs to a suit gets the suit highlight.
        if (itembase.type == 1 && itembase._mSuitType[0]>0)
        {
            return "suithightlight";
        }
        // Other item types, and equipment outside a suit, use the quality-based name.
        return "heroheadhighlight_lv" + itembase.quality;
    }

    public static string ReflectItemBoxSpr(BagData.Item item)
    {
        return ReflectItemBaseBoxSpr(item.mItem);
    }

    public static string ReflectGoodsBoxSpr(ElviTix.Manager.GoodsObject goods)
    {
        return ReflectItemBaseBoxSpr(goods.itemBase);
    }

    /// <summary>
    /// 用于展示英雄的职业图标
    /// </summary>
    public static string ReflectJobIconSpr(JobType jobType)
    {
        return HeroStruct.TheJobIcon(jobType);
    }

    /// <summary>
    /// 用于展示英雄的稀有度图标
    /// </summary>
    public static string ReflectRarityIcon(int lv)
    {
        return HeroStruct.TheRarityIcon(lv);
    }

    public static string RarityHXColor(int rarity)
    {
        // Rarities 1 to 5 have their own colors; any other value shares rarity 1's color.
        switch (rarity)
        {
            case 1:
                return "ffffff";
            case 2:
                return "32e9ff";
            case 3:
                return "feeb4d";
            case 4:
                return "fc7a12";
            case 5:
                return "f3586e";
            default:
                return "ffffff";
        }
    }

    /// <summary>
    /// 立绘界面的英雄顶职业颜色，大小写意义不大
    /// </summary>
    public static Color ReflectJobColor(JobType jType)
    {
        // Job types not listed get the same color as Tank.
        switch (jType)
        {
            case JobType.Tank:
                return new Color(1f, 0.9607f, 0.3568f);
            case JobType.NearWarrior:
                return new Color(1f, 0.3568f, 0.4156f);
            case JobType.Assistant:
                return new Color(0.3568f, 1f, 0.6156f);
            case JobType.FarWarrior:
                return new Color(0.6588f, 0.3568f, 1f);
        }
        return new Color(1f, 0.9607f, 0.3568f);
    }

    public static string ReflectArenaDanIconSpr(ArenaCfg Acfg)
    {
        return Acfg.icon;
    }

    public static string RefectQualityHXColor(int quality)
    {
        // The first five entries match RarityHXColor; quality 6 adds one more, and unknown
        // qualities get a separate default.
        switch (quality)
        {
            case 1:
                return "ffffff";
            case 2:
                return "32e9ff";
            case 3:
                return "feeb4d";
            case 4:
                return "fc7a12";
            case 5:
                return "f3586e";
            case 6:
                return "30dd9d";
            default:
                return "aeaeae";
        }
    }

    public static Color ReflectEquipColor(BagData.Item item)
    {
        // An item that tests false gives white; only qualities 2 and 3, and 4 and 5 together, get
        // colors, and all others are white.
        if (item)
        {
            switch (item.mItem.quality)
            {
                case 2:
                    return new Color(0.105882354f, 0.79607844f, 0.92941177f);
                case 3:
                    return new Color(1f, 0.93333334f, 0.38039216f);
                case 4:
                case 5:
                    return new Color(0.99215686f, 0.42352942f, 0.08235294f);
            }
            return new Color(1f, 1f, 1f);
        }
        return new Color(1f, 1f, 1f);
    }

    public static string ReflectEquipDotIcon(BagData.Item item)
    {
        if (item)
        {
            // Sub-types 1 to 3 pick the icon regardless of quality. Other sub-types go by quality
            // 1 to 6; any other quality, or an item that tests false, gives an empty string.
            switch (item.mItem.subType)
            {
                case 1:
                    return "redequip";
                case 2:
                    return "purpleequip";
                case 3:
                    return "redequip";
                default:
                    switch (item.mItem.quality)
                    {
                        case 1:
                            return "wightequip";
                        case 2:
                            return "blueequip";
                        case 3:
                            return "yellowequip";
                        case 4:
                            return "orangeequip";
                        case 5:
                            return "redequip";
                        case 6:
                            return "greenequip";
                    }
                    break;
            }
        }
        return string.Empty;
    }

    public static string RefectHeroNameBG(int quality)
    {
        string bgStr = "general.Spr_HeroNameBg_";
        // Qualities 1 to 12 map to name-background tiers, and the suffix after the underscore
        // equals AdvanceLvOfQuality for the same quality: 8 gives "general.Spr_HeroNameBg_4_2"
        // with advance level 2. Out-of-range qualities use tier 1.
        switch (quality)
        {
            case 1:
                return bgStr + 1;
            case 2:
                return bgStr + 2;
            case 3:
                return bgStr + "2_1";
            case 4:
                return bgStr + 3;
            case 5:
                return bgStr + "3_1";
            case 6:
                return bgStr + 4;
            case 7:
                return bgStr + "4_1";
            case 8:
                return bgStr + "4_2";
            case 9:
                return bgStr + 5;
            case 10:
                return bgStr + "5_1";
            case 11:
                return bgStr + "5_2";
            case 12:
                return bgStr + "5_3";
            default:
                return bgStr + 1;

        }

    }

    ///<param name="content">屏蔽对象</param>
    ///<summary>
    ///判断玩家输入是否包含关键字
    ///</summary>
    public static string GetStrFilter(string content, int filterType)
    {
        //屏蔽类型只有聊天和搜寻才有
        if (filterType < 0 || filterType > 1)
            return null;

        // Returns null for an unsupported filterType and for null content alike, the same value as
        // no match.
        if (content == null)
            return null;

        var strTable = TableManager.GetInstance().GetDataPool(typeof(TableStrFilter));
        //世界聊天关键字屏蔽
        foreach (var item in strTable)
        {
            TableStrFilter tsf = item.Value as TableStrFilter;
            if (tsf != null)
            {
                // Matching ignores case, and spaces in the content only: "b A d" becomes "BAD" and
                // matches the keyword "bad".
                string str1 = content.ToUpper();
                string str2 = tsf.Filter_beKiled.ToUpper();
                str1 = str1.Replace(" ", string.Empty);
                int strIndex = str1.IndexOf(str2);
                // A matching row counts only when its flag for the requested use is 1. The first
                // enabled match in the pool's enumeration order wins, and it is returned
                // uppercased.
                if (filterType == 0)
                {
                    if (strIndex != -1 && tsf.Filter_chatWord == 1)
                    {
                        return str2;
                    }
                }
                else if (filterType == 1)
                {
                    if (strIndex != -1 && tsf.Filter_search == 1)
                    {
                        return str2;
                    }
                }
            }
        }
        return null;
    }

    public static string StrFilter_Chat(string str)
    {
        string res = str;
        string match = GetStrFilter(res, 0);
        // Each round passes the current match to GHelper.GetRemainStr and checks the result again.
        // The counter stops after 20 rounds, so the result can still hold a keyword if matches
        // keep appearing.
        int c = 20;
        while (match != null && c > 0)
        {
            res = GHelper.GetRemainStr(res, match);
            match = GetStrFilter(res, 0);
            c--;
        }
        return res;
    }
    public static void UseSpriteAsLine(UISprite lineSprite, bool verticalLine, float lineWidth, Vector3 lineStart, Vector3 lineEnd)
    {
        if (!lineSprite)
            return;

        // When verticalLine is true the sprite runs along its width from a left pivot, with height
        // as thickness; otherwise it runs along its height from a bottom pivot.
        if (verticalLine)
        {
            lineSprite.pivot = UIWidget.Pivot.Left;
            lineSprite.height = (int)lineWidth;
            // Length and thickness are cast to int, so 9.9 becomes 9.
            lineSprite.width = (int)Vector3.Distance(lineStart, lineEnd);
            lineSprite.transform.localPosition = lineStart;

            // Vector3.Angle is unsigned, 0 to 180, so the sign comes from which side the end point
            // lies on. Start (0,0) and end (0,10) give 90, and because the end is above, +90 turns
            // the sprite to point up.
            float angle = Vector3.Angle(lineEnd - lineStart, Vector3.right);
            if (lineEnd.y < lineStart.y)
            {
                angle = -angle;
            }
            lineSprite.transform.localRotation = Quaternion.Euler(0, 0, angle);
        }
        else
        {
            lineSprite.pivot = UIWidget.Pivot.Bottom;
            lineSprite.width = (int)lineWidth;
            lineSprite.height = (int)Vector3.Distance(lineStart, lineEnd);
            lineSprite.transform.localPosition = lineStart;

            // Measured from up, and an end to the right flips the sign to turn clockwise: end
            // (10,0) gives -90.
            float angle = Vector3.Angle(lineEnd - lineStart, Vector3.up);
            if (lineEnd.x > lineStart.x)
            {
                angle = -angle;
            }
            lineSprite.transform.localRotation = Quaternion.Euler(0, 0, angle);
        }
    }

    public static int AdvanceLvOfQuality(int quality)
    {
        // Qualities not listed return 0; RefectHeroNameBG follows the same tiers.
        switch (quality)
        {
            case 3:
            case 5:
            case 7:
            case 10:
                return 1;
            case 8:
            case 11:
                return 2;
            case 12:
                return 3;
        }
        return 0;
    }

    public static string ConsumeFormat(int selfc, int requsetc)
    {
        // Returns a format string, not finished text: the caller fills {0} with the owned count
        // and {1} with the required one. An owned count at or above the required one picks the
        // first tag, and "{0:0}" rounds non-integer arguments where the other branch prints them
        // as given.
        string matchColor = selfc >= requsetc ? "[57f0a6]{0:0}/{1:0}[-]" : "[f3586e]{0}/{1}[-]";
        return matchColor;
    }

    /// <summary>
    /// 把字符串转成unicode形式
    /// </summary>
    public static string StringToUnicode(string text)
    {
        // Each UTF-16 unit is encoded on its own, so a character outside the BMP yields two
        // escapes, one for each surrogate.
        char[] charbuffers = text.ToCharArray();
        byte[] buffer;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < charbuffers.Length; i++)
        {
            // Encoding.Unicode is little-endian, so buffer[1] is the high byte: 'A' gives bytes 41
            // 00 and the text "//u0041".
            buffer = Encoding.Unicode.GetBytes(charbuffers[i].ToString());
            sb.Append(string.Format("//u{0:X2}{1:X2}", buffer[1], buffer[0]));
        }
        return sb.ToString();
    } 
   
    /// <summary>
    ///检测是否含有emoji表情字符
    /// </summary>
    public static bool IsContainsEmoji(string content)
    {
        bool isEmoji = false;
        // Null or empty input counts as holding no emoji.
        if (string.IsNullOrEmpty(content))
        {
            return isEmoji;
        }

        for (int i=0;i<content.Length;i++)
        {
            char codepoint = content.ElementAt(i);
            int head = 0;
            int tail = 0;
            // Both hex bounds are parsed again for every character. A character inside that
            // inclusive range sets the flag, and the loop still runs to the end of the string.
            if (int.TryParse("E001", System.Globalization.NumberStyles.HexNumber, null, out head) && int.TryParse("E537", System.Globalization.NumberStyles.HexNumber, null, out tail))
            {
                if (codepoint >= head && codepoint <= tail)
                    isEmoji = true;
            }
        }
        return isEmoji;
    }

    private static bool IsEmojiChar(char codePoint)
    {
        // True for characters outside the listed ranges: control characters other than tab, line
        // feed and carriage return, both surrogate halves, and the last two code units of the BMP.
        // So each half of a character above the BMP counts.
        bool isEmojiChar = !(codePoint == (char)0x0 ||
                            codePoint == (char)0x9 ||
                            codePoint == (char)0xA ||
                            codePoint == (char)0xD ||
                            (codePoint >= (char)0x20 && codePoint <= (char)0xD7FF) ||
                            (codePoint >= (char)0xE000 && codePoint <= (char)0xFFFD));
        return isEmojiChar;
    }

    /// <summary>
    /// 过滤包含的emoji表情字符
    /// </summary>
    public static string filterEmoji(string source)
    {
        // With no character in IsContainsEmoji's range, the input comes back unchanged, even if it
        // holds characters that IsEmojiChar would drop.
        if (!IsContainsEmoji(source))
        {
            return source;
        }

        StringBuilder buf = null;

        int len = source.Length;
        for (int i=0;i<len;i++)
        {

             char codePoint = source.ElementAt(i);
            if (!IsEmojiChar(codePoint))
            {
                // The builder is created on the first kept character.
                if (buf == null)
                {
                    buf = new StringBuilder(source.Length);
                }
                buf.Append(codePoint);
            }
            
        }
        // When no character is kept, or every one is, the original string is returned; otherwise
        // only the kept characters.
        if (buf == null)
        {
            return source;
        }
        else
        {
            if (buf.Length == len)
            {//这里的.length是要去掉的emoji表情的字数，如果没有表情，则跳过
                buf = null;
                return source;
            }
            else
            {
                return buf.ToString();
            }
        }
    } 
    
    public static bool CheckNameLegal(string str)
    {
        bool hasContent = false;
        // An empty string, or one of spaces only, fails here before any table is read.
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] != ' ')
            {
                hasContent = true;
            }
        }
        //过滤不录入任何字符，只有空格的情况
        if (!hasContent)
        {
            return false;
        }
        //去掉我们补进去的 聊天框 空格
        string filter = TableManager.GetInstance().GetData<ConstDefinition>(289).Desc + @" ";

        //所有中文字符包括标点符
        string chinese = @"(?i)^[가-힣⺀-\u9fff";
        //数字与大小写字母+ 特殊过滤空格的情况
        string otherRule = @"a-zA-Z0-9]+$";
        string regex = chinese + filter + otherRule;
        if (Regex.IsMatch(str, regex))
        {
            return true;
        }
        return false;
    }
}
