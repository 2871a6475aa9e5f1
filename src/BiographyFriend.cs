/*
 * Shows one partner icon in a grid. updateFriendItem looks up the BiographyItems row for
 * BiographyFriendId (also reachable as mPartner) and sets the sprite from its icon. If no row
 * exists, it hides the cell.
 */
using UnityEngine;

using ElviTix.TableUtility;

public class BiographyFriend : GridItem
{
	//ID
	public int BiographyFriendId;
	public int mPartner { get { return BiographyFriendId; } set { BiographyFriendId = value; } }

	public UISprite m_SpriteIcon;

	private BiographyItems m_BiographyFriend = null;

	// Use this for initialization
	void Start()
	{
		
	}

	public void updateFriendItem()
	{
		m_BiographyFriend = TableManager.GetInstance().GetData<BiographyItems>(BiographyFriendId);
		if (m_BiographyFriend == null)
		{
			gameObject.SetActive(false);
			return;
		}
        GHelper.setSprite(m_SpriteIcon, m_BiographyFriend.icon);
	}
	
	void OnDestroy()
	{
	}
}
