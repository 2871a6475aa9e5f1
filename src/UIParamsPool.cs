/*
 * Supplies the variable lookups used when expressions and message strings are resolved. EmptyPool
 * answers dic_<number> keys by passing that dictionary string to Strings.GetComplateString with
 * backtick delimiters and itself as the pool. UIParamsPool is a lazily created singleton,
 * reachable under many aliases. It looks a name up first in context with the exact key, then in
 * its own declared params by lower-cased key, then in TaskDataProvider. Clear drops both the
 * declared params and the context.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.fellowship;
using expression.fundation;
using Module.Log;
using com.game.Public.Button;

public class EmptyPool: com.elvitix.core.expression.ReferencePool
{
	public object GetValue(string key)
	{
		int id;
		// "dic_42" looks up id 42. "dic_x" and any other key fall through to 0.
		if (key.StartsWith ("dic_") && int.TryParse (key.Substring (4), out id)) {
			string text = Strings.LookUpDictionary(id);
			return Strings.GetComplateString(text, '`', '`', this);
		}
		return 0;
	}

	/// <summary>
	/// Every key counts as a reference, so every lookup is sent on to GetValue.
	/// </summary>
	public bool IsReference(string key)
	{
		return true;
	}
}

public class UIParamsPool: ExpressionBuilder.IVariablePool, com.elvitix.core.expression.ReferencePool
{
	public static UIParamsPool s_Instance = null;

	private Dictionary<string, object> m_ExternalParams = null;

	private UIParamsPool()
	{
	}
	
	public static UIParamsPool Instance { 
		get {
			if(null == s_Instance)
			{
				s_Instance = new UIParamsPool();
			}
			return s_Instance;
		}
	}
	// The pool under the names callers use.
	public static UIParamsPool InParams { get { return Instance; } }
	public static UIParamsPool instance { get { return Instance; } }
	public static UIParamsPool PUBLIC { get { return Instance; } }
	public static UIParamsPool Champion { get { return Instance; } }
	public static UIParamsPool Default { get { return Instance; } }
	public static UIParamsPool Pool { get { return Instance; } }
	public static UIParamsPool singleton { get { return Instance; } }
	public static UIParamsPool ms_currentParams { get { return Instance; } }
	public static UIParamsPool mIns { get { return Instance; } }
	public static UIParamsPool paramsPool { get { return Instance; } }
	public static UIParamsPool Ins { get { return Instance; } }
	public static UIParamsPool inst { get { return Instance; } }
	public static UIParamsPool __DEF__ { get { return Instance; } }
	public static UIParamsPool Inst { get { return Instance; } }
	public static UIParamsPool staticParams { get { return Instance; } }
	public static UIParamsPool Values { get { return Instance; } }
	public static UIParamsPool sInstance { get { return Instance; } }
	public static UIParamsPool params1 { get { return Instance; } }
	public static UIParamsPool m_Instance { get { return Instance; } }
	public static UIParamsPool local { get { return Instance; } }
	public static UIParamsPool Current { get { return Instance; } }
	public static UIParamsPool pool { get { return Instance; } }
	public static UIParamsPool m_cacheParam { get { return Instance; } }
	public static UIParamsPool Value { get { return Instance; } }
	public static UIParamsPool GetInstance() { return Instance; }
	public static UIParamsPool s_instance { get { return Instance; } }
	// The named values a message is being shown with (MsgLang.Params), read before the pool's own.

	public void Clear()
	{
		m_Params.Clear ();
		context = null;
	}
	public Dictionary<string, object> context {
		get {
			return m_ExternalParams;
		}
		set {
			m_ExternalParams = value;
		}
	}

	private Dictionary<string, object> m_Params = new Dictionary<string, object>();
	/// <summary>
	/// A null or empty name is ignored. Names are lower-cased, so "Gold" and "gold" share one
	/// entry, and a later Declare overwrites an earlier one.
	/// </summary>
	public void Declare (string name, string value) {
		if (string.IsNullOrEmpty (name))
			return;
		m_Params [name.ToLower ()] = value;
	}
	
	/// <summary>
	/// Lower-cases the name the same way as the string overload.
	/// </summary>
	public void Declare (string name, int value) {
		m_Params [name.ToLower ()] = value;
	}
	
	public void NotDeclare (string name) {
		m_Params.Remove (name.ToLower ());
	}
	
	/// <summary>
	/// Context keys match case-sensitively, declared params ignore case, and a name found in
	/// neither is read from TaskDataProvider.
	/// </summary>
	public object GetValue(string name)
	{
		object value;
		if (context != null && context.TryGetValue (name, out value))
			return value;
		if (m_Params.TryGetValue (name.ToLower(), out value))
			return value;
		return TaskDataProvider.Instance.getVarValue (name);
	}
	
	/// <summary>
	/// Checks the same three sources in the same order as GetValue.
	/// </summary>
	public bool IsReference(string name)
	{
		if (context != null && context.ContainsKey (name))
			return true;
		if (m_Params.ContainsKey (name.ToLower()))
			return true;
		return TaskDataProvider.Instance.IsReference (name);
	}
	
	public bool isVarDeclared (string name) {
		return IsReference (name);
	}

	/// <summary>
	/// Returns null when no source knows the name, without calling GetValue.
	/// </summary>
	public object getVarValue( string name){
		object value;
		if (IsReference (name))
			value = GetValue (name);
		else
			value = null;
		return value;
	}
}
