// Stand-in for the game's server: the client's own tables, read the way its TableBuilder reads
// them (Resources/Table/NAME.txt, one tab-separated row a line, '#' lines skipped) into the
// client's own row classes, so the server's rules use the same values the client shows.
namespace GameServer
{
    using System.Collections.Generic;
    using ElviTix.TableUtility;

    public static class Tables
    {
        private static Dictionary<System.Type, Dictionary<int, TableBase>> pools = new Dictionary<System.Type, Dictionary<int, TableBase>>();

        public static Dictionary<int, TableBase> All<T>() where T : TableBase, new()
        {
            Dictionary<int, TableBase> pool;
            lock (pools)
            {
                if (pools.TryGetValue(typeof(T), out pool))
                {
                    return pool;
                }
                pool = new Dictionary<int, TableBase>();
                UnityEngine.TextAsset asset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("Table/" + typeof(T).Name);
                if (asset != null)
                {
                    foreach (string text in asset.text.Split('\n'))
                    {
                        string line = text.TrimEnd('\r');
                        if (line.Trim().Length == 0 || line[0] == '#')
                        {
                            continue;
                        }
                        T row = new T();
                        try
                        {
                            row.init(line.Split('\t'));
                        }
                        catch (System.Exception)
                        {
                            continue;
                        }
                        pool[row.DropID] = row;
                    }
                }
                pools[typeof(T)] = pool;
                return pool;
            }
        }

        /// <summary>
        /// The row with that id, or null when the table has none.
        /// </summary>
        public static T Get<T>(int id) where T : TableBase, new()
        {
            TableBase row;
            return All<T>().TryGetValue(id, out row) ? (T)row : null;
        }

        /// <summary>
        /// A ConstDefinition value as MainToolkit.ConstInteger reads it: 0 when the row is missing.
        /// </summary>
        public static int Const(int id)
        {
            ConstDefinition row = Get<ConstDefinition>(id);
            return row == null ? 0 : row.Column2;
        }
    }
}
