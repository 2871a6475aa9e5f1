/*
 * Holds one preload row read from indexes 1 to 4: an id, two text cells with their escaped
 * newlines expanded, and an integer kind. The lower-case properties give three of these values
 * under other names.
 */
using System;

namespace ElviTix.TableUtility
{
    public class TablePreload : TableBase
    {
        private int _ID;
        private string _FileTypes;
        private string _FileName;
        private int _Kind;

        public TablePreload()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public string FileTypes
        {
            get { return _FileTypes; }
        }

        public string FileName
        {
            get { return _FileName; }
        }

        public int Kind
        {
            get { return _Kind; }
        }

        /// <summary>The kind of key (ResManager.PreloadKeyType).</summary>
        public int nType { get { return Kind; } }
        /// <summary>The scene, hero or monster key the list is for.</summary>
        public string nKeyID { get { return FileTypes; } }
        /// <summary>The list file: one "path reside" line an asset.</summary>
        public string path { get { return FileName; } }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ID);
            _FileTypes = textValues[2];
            // Both text cells turn each escaped backslash-n pair into a real newline.
            _FileTypes = _FileTypes.Replace("\\n", "\n");
            _FileName = textValues[3];
            _FileName = _FileName.Replace("\\n", "\n");
            // The kind is 0 when the cell is empty or not a number.
            int.TryParse(textValues[4], out _Kind);
        }
 

    }
}
