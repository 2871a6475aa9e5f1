/*
 * Wraps one DungeonSchedule row for display, along with the hero model of its first pass slot and,
 * when built from JSON, a recommended level, a level limit and option text. The three constructors
 * differ only in where those extra values come from: JSON fields, zeros and null, or another
 * FBStruct. Each one looks up the schedule and reads passModels[0], so the row must exist and have
 * at least one pass model. The read-only properties then derive names, sprites, descriptions and
 * costs from the schedule's parallel per-slot arrays: passModels, passTypes and info.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public struct FBStruct 
{
    private DungeonSchedule _cfg;
    private int _recLv;
    private int _limitLv;
    private HeroModel _hero;
    private String _optionDesc;

    /// <summary>
    /// Reads fbid, recommendLV, limitLevel and option from the token; option is a dictionary text
    /// id that is resolved here once.
    /// </summary>
    public FBStruct(JToken json) {
        _cfg = TableManager.GetInstance().GetData<DungeonSchedule>(json.Value<int>("fbid")); ;

        _recLv = json.Value<int>("recommendLV");
        _limitLv = json.Value<int>("limitLevel");        
        _hero = TableManager.GetInstance().GetData<HeroModel>(_cfg.passModels[0]);        
        _optionDesc = Strings.LookUpDictionary(json.Value<int>("option"), new string[0]);
    }
    /// <summary>
    /// Levels are 0 and options is null for a value built from an id alone.
    /// </summary>
    public FBStruct(int id)
    {
        _cfg = TableManager.GetInstance().GetData<DungeonSchedule>(id); ;

        _recLv = 0;
        _limitLv = 0;
        _hero = TableManager.GetInstance().GetData<HeroModel>(_cfg.passModels[0]);
        _optionDesc = null;
    }

    /// <summary>
    /// Copies levels and option text from model but looks up the schedule and hero for id, so one
    /// set of settings can be reused for a different dungeon.
    /// </summary>
    public FBStruct(int id,FBStruct model) {
        _cfg = TableManager.GetInstance().GetData<DungeonSchedule>(id); ;

        _recLv = model._recLv;
        _limitLv = model._limitLv;
        _hero = TableManager.GetInstance().GetData<HeroModel>(_cfg.passModels[0]);
        _optionDesc = model._optionDesc;
    }
    
    public int limitLV { get { return _limitLv; } }
    public int recLV { get { return _recLv; } }
    public int mapId { get { return _cfg != null ? _cfg.id : 0; } }
    // The target the copy's fight is against (0 when none).
    public int fieldId { get { return _cfg != null ? _cfg.targetId : 0; } }
    //体力消耗
    public int cost_hp { get { return _cfg != null ? _cfg.energy : 0; } }
    //道具消耗：mConsume 为 道具id,数量
    public int costid { get { return (_cfg != null && _cfg.mConsume != null && _cfg.mConsume.Length > 0) ? _cfg.mConsume[0] : 0; } }
    /// <summary>
    /// The second mConsume entry is the count; an array holding only an id gives 0 here while
    /// costid still returns the id.
    /// </summary>
    public int cost_itemCount { get { return (_cfg != null && _cfg.mConsume != null && _cfg.mConsume.Length > 1) ? _cfg.mConsume[1] : 0; } }
    public string assetName { get { return _hero != null ? _hero.model_name : null; } }
    public string fbName { get { return descName; } }
    public DungeonSchedule cfg { get { return _cfg; } }
    public int limitLevel { get { return _limitLv; } }
    public int recommendLv {get { return _recLv; } }
    public HeroModel model {get { return _hero; } }
    public HeroModel profile { get { return _hero; } }

    public string options
    {
        get { return _optionDesc; }
    }

    public int typeID
    {
        get { return _cfg != null ? _cfg.type : 0; }
    }

    /// <summary>
    /// passTypes[0] chooses what to show for the first slot: 0 gives null, 1 the hero's name, any
    /// other value its model name, so type 2 yields model_name.
    /// </summary>
    public string typeName { 
        get {
            if (_cfg == null) return null;
            int typeid = _cfg.passTypes[0];
            if (_hero == null || typeid == 0) return null;

            return typeid == 1 ? _hero.name : _hero.model_name;            
        }
    }
    /// <summary>
    /// Same type switch as typeName: 1 takes the hero sprite and other non-zero values the model
    /// icon.
    /// </summary>
    public string sprite { 
        get {
            if (_cfg == null) return null;
            int typeid = _cfg.passTypes[0];
            if (_hero == null || typeid == 0) return null;
               
            return typeid == 1 ? _hero.sprite : _hero.model_icon;
        }
    }
    public string levelUrl
    {
        get
        {
            // The same sprite for every dungeon, independent of the schedule.
            return Formatter.ReflectLevelBoxSpr(1, false);
        }
    }
    public string descName
    {
        get
        {
            if (_cfg == null) return null;
            return MainToolkit.LookUpDictionary(_cfg.info[0]);
        }
    }

    /// <summary>
    /// Starts with the first slot's sprite and adds one image per further pass model until a slot
    /// has no hero row or a type of 0. With three models and passTypes {1,2,0} the result has two
    /// entries, a sprite and an icon. An empty first sprite gives an empty array.
    /// </summary>
    public string[] names { 
        get {
            string comName = sprite;
            if (string.IsNullOrEmpty(comName))
                return new string[0];

            List<string> sList = new List<string>();
            sList.Add(comName);

            for (int i = 1; i < _cfg.passModels.Length; ++i)
            {
                HeroModel h = TableManager.GetInstance().GetData<HeroModel>(_cfg.passModels[i]);

                if (h == null || _cfg.passTypes[i] == 0)
                    break;

                sList.Add(_cfg.passTypes[i] == 1 ? h.sprite : h.model_icon);
            }
            return sList.ToArray();
        } 
    }

    /// <summary>
    /// Repeats the level sprite once per pass model, so its length is passModels.Length even where
    /// names stops early.
    /// </summary>
    public string[] urls
    {
        get { 
            if (_cfg == null)  return new string[0];

            String url = levelUrl;

            String[] res = new String[_cfg.passModels.Length];
            for (int i = 0; i < res.Length; ++i)
            {
                res[i] = url;
            }
            return res;
        }
    }

    /// <summary>
    /// Like names, but stops at the first empty description; the loop runs to passModels.Length, so
    /// info is read at as many indexes as there are pass models.
    /// </summary>
    public string[] desces
    {
        get { 

            string comStr = descName;
            if (string.IsNullOrEmpty(comStr))
                return new string[0];

            List<string> sList = new List<string>();
            sList.Add(comStr);

            for (int i = 1; i < _cfg.passModels.Length; ++i)
            {
                string s = MainToolkit.LookUpDictionary(_cfg.info[i]);

                if (String.IsNullOrEmpty(s)) break;

                sList.Add(s);
            }
            return sList.ToArray();
        }
    }

    public int passTimes
    {
        get
        {
            if (_cfg == null)  return 0;
            return _cfg.timesPerDay;
        }
    }

    /// <summary>
    /// Reads the first vip_visible entry as stars, and freePassTimes reads the second.
    /// </summary>
    public int stars { 
        get { return (_cfg != null) ? _cfg.vip_visible[0] : 0; }
    }
    public int freePassTimes {
        get { return (_cfg != null) ? _cfg.vip_visible[1] : 0; }
    }
}
