using UnityEngine;

/// <summary>
/// 显示分组控制
/// </summary>
public class BinaryControl : AutoBindMono {
	/// <summary>
	/// Bit i of m_state shows m_grp[i]; e.g. state 5 (binary 101) shows groups 0 and 2 and hides
	/// the rest.
	/// </summary>
	[SerializeField] private int m_state;
	[SerializeField] private Transform[] m_grp;

	public int state
	{
		get {return m_state;}
		set
		{
			// Setting the same value again does not refresh the groups.
			if ( m_state != value )
			{
				m_state = value;
				UpdateView();
			}
		}
	}

	// Under the names callers use; a flag shows the first group when set.
	public int mCurBinary { get { return state; } set { state = value; } }
	public int Select { get { return state; } set { state = value; } }
	public int index { get { return state; } set { state = value; } }
	public int toggleStates { get { return state; } set { state = value; } }
	public bool State { get { return state != 0; } set { state = value ? 1 : 0; } }

	[ContextMenu("Preview")]
	private void UpdateView(){
		int mask = 1;
		for ( int i = 0; i < m_grp.Length; ++i )
		{
			if ( m_grp[i] )
			{
				m_grp[i].gameObject.SetActive( (m_state & mask) != 0 );
			}
			// An int holds 32 bits, so groups past index 31 get no bit of their own.
			mask = mask<<1;
		}
	} // end UpdateView

	private void Awake(){
		UpdateView();
	} // end Awake


} // end BinaryControl
