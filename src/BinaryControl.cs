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
