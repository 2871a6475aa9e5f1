/*
 * Grid row for one lead-path entry. Assigning Executor, directly or through either alias, writes
 * the icon, title, description and lock state into the row's widgets.
 */
using col.Utility;
using UnityEngine;

public class ItemLeadPathView : GridItem
{
	
	////////////////////////
	// Variables
	public UISprite iconSprite;
	public UILabel nameLabel;
	public UILabel descLabel;
	public UILabel lockLabel;
	
	////////////////////////
	// Functions
	private ItemPathWindow.LeadPathExecutor mExecutor;

    /// <summary>
    /// Both aliases forward to Executor, so setting either one refreshes the row.
    /// </summary>
    public ItemPathWindow.LeadPathExecutor lpExec { get { return Executor; } set { Executor = value; } }
    public ItemPathWindow.LeadPathExecutor leadPath { get { return Executor; } set { Executor = value; } }

    public ItemPathWindow.LeadPathExecutor Executor
    {
        get { return mExecutor; }
        set
        {
            mExecutor = value;

            // The icon is set only for a valid executor. An invalid one leaves the previous sprite
            // in place.
            if (mExecutor.valid)
            {
                GHelper.setSprite(iconSprite, mExecutor.iconName);
            }

            nameLabel.text = mExecutor.title;
            descLabel.text = mExecutor.description;

            bool result;
            {
                var b = Executor;
                
                result = b.CanLead;
            }

            // The lock label is shown only when CanLead is false, and its text is written only in
            // that case.
            lockLabel.gameObject.SetActive(!result);
            if (!result)
            {
                lockLabel.text = Executor.lockedText;
            }
        }
    }

}
