using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Builds table T from the text asset "Table/T" that ResManager hands out: the copy that
	/// loadTable cached from the table bundle, else Resources/Table/T. The text holds one row a
	/// line, its cells separated by tabs, the row's id in the first cell; empty lines and lines
	/// starting with '#' (the column names) are skipped. Each row is handed to T.init.
	/// </summary>
	public class TableBuilder<T> : ITableBuilder where T : TableBase, new() {
		public const string Folder = "Table/";
		public const char Separator = '\t';
		public const char Comment = '#';

		public Dictionary<int, TableBase> build() {
			Dictionary<int, TableBase> pool = new Dictionary<int, TableBase>();
			string name = typeof(T).Name;
			TextAsset asset = ResManager.Instance.loadAssetSync<TextAsset>(Folder + name, ResManager.ResideType.InGame);
			if (asset == null) {
				return pool;
			}
			string[] lines = asset.text.Split('\n');
			for (int i = 0; i < lines.Length; i++) {
				string line = lines[i].TrimEnd('\r');
				if (line.Trim().Length == 0 || line[0] == Comment) {
					continue;
				}
				T row = new T();
				try {
					row.init(line.Split(Separator));
				} catch (Exception e) {
					// A row with too few cells is left out, and the line is named.
					LogManager.GetInstance().LogError("table " + name + " line " + (i + 1) + ": " + e.Message, LogManager.ModuleFilter.Default, null);
					continue;
				}
				pool[row.DropID] = row;
			}
			return pool;
		}
	}
}
