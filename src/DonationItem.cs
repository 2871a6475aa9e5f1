/*
 * Fills one grid cell from a Donation, setting its icon, currency sprite, cost and value labels,
 * and keeps the donation for the two read-only accessors.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class DonationItem : GridItem {

	public UISprite iconSprite;
	public UISprite currencyType;
	public UILabel costAmount;
	public UILabel valueAmount;
	private Donation m_donation;
	public Donation donationMsg { get { return m_donation; } }

	public void SetDonation( Donation donation )
	{
		m_donation = donation;
		if ( iconSprite ){
			GHelper.setSprite(iconSprite, donation.iconId);
		}
		if ( currencyType ){
			GHelper.setSprite(currencyType, donation.icon);
		}
		if ( costAmount ){
			// A positive cost is shown; otherwise the diamond amount is shown.
			costAmount.text = ( donation.cost > 0 ? donation.cost : donation.diamonds ).ToString();
		}
		if ( valueAmount ){
			valueAmount.text = donation.initValue.ToString();
		}

	} // end SetDonation

	public Donation donation
	{
		get{ return m_donation;}
	}

} // end DonationItem
