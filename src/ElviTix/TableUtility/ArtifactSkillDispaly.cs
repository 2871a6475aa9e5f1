/*
 * Holds one row of an artifact skill display table. init reads columns 1 to 7 as integers with
 * int.TryParse and column 8 as text with backslash-n pairs turned into newlines. Columns 9 to 12
 * hold four dictionary ids and are read only when the row has at least 13 cells. Until init runs,
 * SkillDescription is null and every number is 0.
 */
using System;

namespace ElviTix.TableUtility
{
    public class ArtifactSkillDispaly : TableBase
    {
        private int _number;
        private int _skillLevelWhole;
        private int _skillLevelMax;
        private int _skillLevelMin;
        private int _skillAsset;
        private int _skillEffectParam;
        private int _skillColor;
        private string _skillDescription;

        public ArtifactSkillDispaly()
        {
        }

        public int Number
        {
            get
            {
                return this._number;
            }
        }
        public int SkillLevelWhole
        {
            get
            {
                return this._skillLevelWhole;
            }
        }
        public int SkillLevelMax
        {
            get
            {
                return this._skillLevelMax;
            }
        }
        public int SkillLevelMin
        {
            get
            {
                return this._skillLevelMin;
            }
        }
        public int SkillAsset
        {
            get
            {
                return this._skillAsset;
            }
        }
        public int SkillEffectParam
        {
            get
            {
                return this._skillEffectParam;
            }
        }
        public int SkillColor
        {
            get
            {
                return this._skillColor;
            }
        }
        public string SkillDescription
        {
            get
            {
                return this._skillDescription;
            }
        }

        /// <summary>
        /// The row needs at least 9 cells for the unguarded reads. A row of 9 to 12 cells loads the
        /// first eight columns and leaves the four key ids at 0.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _number);
            int.TryParse(parameters[2], out _skillLevelWhole);
            int.TryParse(parameters[3], out _skillLevelMax);
            int.TryParse(parameters[4], out _skillLevelMin);
            int.TryParse(parameters[5], out _skillAsset);
            int.TryParse(parameters[6], out _skillEffectParam);
            int.TryParse(parameters[7], out _skillColor);
            // SkillDescription is the only text column; the other seven, including
            // SkillEffectParam and SkillColor, are integers.
            _skillDescription = parameters[8];
            _skillDescription = _skillDescription.Replace("\\n", "\n");
            // Columns 9 to 12 (the dictionary ids of the name, the description, the flavour text
            // and the next level's description) are read when the row has them.
            if (parameters.Length > 12)
            {
                int.TryParse(parameters[9], out _nameKey);
                int.TryParse(parameters[10], out _descKey);
                int.TryParse(parameters[11], out _flavorKey);
                int.TryParse(parameters[12], out _nextDescKey);
            }
        }

        /// <summary>
        /// Written only inside the length check, so their 0 defaults are what callers get for short
        /// rows.
        /// </summary>
        private int _nameKey;
        private int _descKey;
        private int _flavorKey;
        private int _nextDescKey;
        /// <summary>
        /// Each key is exposed as the raw integer, with no lookup done in this class.
        /// </summary>
        public int NameKey { get { return _nameKey; } }
        public int DescKey { get { return _descKey; } }
        public int FlavorKey { get { return _flavorKey; } }
        public int NextDescKey { get { return _nextDescKey; } }
        // The skill's family (GameDefines.HurtType) is its colour column.
        public string skillIcon { get { return SkillDescription; } }
    }
}
