using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// One row of the skill events table: a culture-invariant float speed, and text with escaped
    /// newlines expanded.
    /// </summary>
    public class TableSkillEvents : TableBase
    {
        private float _Speed;
        private string _Axits;

        public TableSkillEvents()
        {
        }

        public float Speed
        {
            get { return _Speed; }
        }

        public string Axits
        {
            get { return _Axits; }
        }

        /// <summary>The skill's timed events as "type,time,param" triples (SkillEvents.ParseEvents).</summary>
        public string Events
        {
            get { return _Axits; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            _Speed = ToFloat(textValues[1]);
            _Axits = textValues[2];
            _Axits = _Axits.Replace("\\n", "\n");
        }
 

    }
}
