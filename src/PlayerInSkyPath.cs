/*
 * Displays one node of the sky path inside the tower window. SetNode hands the node to the child
 * ItemView and chooses which of the rob and protection markers to show. SetAsSelfPlayer shows the
 * most recent previous winner, and Location reads or writes the node's position in the tower
 * world.
 */
using UnityEngine;

public class PlayerInSkyPath : TowerNode {
    public Transform robSign;
    public Transform coverSign;

    [SerializeField]
    ItemView m_ItemView;

    SkyPath.SkyNode m_SkyNode;

    public ItemView Item
    {
	    get
	    {
            // Found among the children on first use and cached; SetNode and SetAsSelfPlayer both
            // reach the ItemView through here.
            if (!m_ItemView)
	        {
                m_ItemView = GetComponentInChildren<ItemView>();
	        }
	        return m_ItemView;
	    }
    }

	
	public void SetNode (SkyPath.SkyNode node, bool inRobbingTime, bool useProtect = false) {
        m_SkyNode = node;
        // A null node only clears m_SkyNode, and the markers keep whatever state they had.
        if (m_SkyNode != null) {
            var item = Item;
            item.SetSkyPathNode(m_SkyNode, inRobbingTime);
            // On a playable node, the rob marker with its coin count shows unless the node is
            // protected, and the protection marker shows only when it is. Otherwise the rob marker
            // is hidden, and the protection marker shows only if the node can go to the winner and
            // is protected.
            if (m_SkyNode.canPlay) {
                if (robSign != null) {
                    robSign.gameObject.SetActive(!useProtect);
                    if (!useProtect)
                    {
                        var lbl = ComponentToolkit.FindChildByNameWithType<UILabel>(robSign.gameObject, "m_CoinCount");
                        if (lbl)
                        {
                            lbl.text = m_SkyNode.amountAsCoin.ToString();
                        }

                    }
                }
                if (coverSign != null) {
                    coverSign.gameObject.SetActive(useProtect);
                }
            } else {
                if (robSign != null) {
                    robSign.gameObject.SetActive(false);
                }
                if (coverSign != null) {
                    coverSign.gameObject.SetActive(node.canGotoWinner ? useProtect : false);
                }
            }
        }
    }

    public void SetAsSelfPlayer()
    {
        var item = Item;
        if (item)
        {
            // Scans from the last registered node down to index 0 and stops at the first previous
            // winner. Example: with RegisterCount 3 and only node 1 a previous winner, node 2 is
            // checked, then node 1, and node 1's actorID is used. With no winner or no nodes, 1 is
            // passed.
            int i = (int)SkyPath.instance.RegisterCount - 1;
            SkyPath.SkyNode node = null;
            while((node == null || !node.isPreviousWinner) && i >= 0)
                node = SkyPath.instance.GetNode(i--);
            item.SetSelfPlayer(node != null && node.isPreviousWinner ? node.actorID : 1);
        }
    }


    // The window this node stands in, its clickable area, its place in the tower world, and its
    // idle (sine) animation, under the names the tower window uses.
    TowerWindow Tower { get { return towerWindow; } }
    public Bounds clickablePanel { get { return bounds; } }
    public Vector3 localPos2D { get { return Location; } set { Location = value; } }
    public PlayerInSkyPath controller { get { return this; } }
    public void StartSinAnimation() { EnableController(null); }
    public void StopSinAnimation() { DisableController(null); }

    public Vector3 Location {
        get
        {
            return Tower.m_TowerWorld.TransLocalPosition(transform);
        }
        set
        {
            Tower.m_TowerWorld.SetTransLocalPosition(transform, value);
        }
    }
}
