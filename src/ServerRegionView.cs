/*
 * Shows one region's name, server label, state text, opening time and markers. Assigning m_region
 * redraws each part from the region, and assigning isCurrentServer toggles the CurrentLogin
 * marker. ServerListWindow sets both on table rows, the select button and the last-time button.
 */
using com.elvitix.mo.message;
using GameLogic.Module.DataInner;
using UnityEngine;

public class ServerRegionView : AutoBindMono
{
    public UILabel servernum;
    public UILabel serverName;
    public UILabel statelabel;
    public UILabel lable_time;
    public Transform CurrentLogin;  
    public Transform regionState;
    public Transform regionState_New;
    public Transform regionNewLable;
    RegionInfoMsg _region;
    bool _iscurrent = false;

    public RegionInfoMsg m_region
    {
        set
        {
            _region = value;
            // A null region clears the three text labels only; the time label, the markers and the
            // animation keep their last state.
            if (_region == null)
            {
                serverName.text = string.Empty;
                servernum.text = string.Empty;
                statelabel.text = string.Empty;
                
            }
            else
            {
                // The region state is declared under "server_stat" before the state label's
                // dictionary string is completed.
                UIParamsPool.pool.Declare("server_stat", _region.regionState);

                if (serverName)
                {
                    serverName.text = _region.regionName;
                }
                if (statelabel)
                {
                    string str = Strings.LookUpDictionary(240122);
                    statelabel.text = Strings.DefaultComplateStr(str);
                }
                if (servernum)
                {
                    servernum.text = _region.serverName;
                }
                //预约时间
                if (lable_time)
                {
                    // The time is shown only for PreOpen or PreBook regions with a positive
                    // openTime; remote ticks are converted by remoteTick2Local, turned into local
                    // time and formatted with month, day and hour.
                    if ((_region.regionState == (int)ProServerListState.ProServerListState_PreOpen || _region.regionState == (int)ProServerListState.ProServerListState_PreBook) && _region.openTime > 0)
                    { //即将开服
                        lable_time.gameObject.SetActive(true);
                        System.DateTime pretime = new System.DateTime(GHelper.remoteTick2Local(_region.openTime));
                        System.DateTime pretime2 = pretime.ToLocalTime();
                        lable_time.text = string.Format(MainToolkit.LookUpDictionary(241413), pretime2.Month, pretime2.Day, pretime2.Hour);
                    }
                    else
                    {
                        lable_time.gameObject.SetActive(false);
                    }
                }

                if (regionState)
                {
                    // The booked marker is on only for regions in the PreBook state.
                    if (_region.regionState == (int)ProServerListState.ProServerListState_PreBook)
                    { //已经预约
                        regionState.gameObject.SetActive(true);
                    }
                    else
                    { //没有预约 
                        regionState.gameObject.SetActive(false);
                    }

                }
                //新服动画
                if ( lable_time && regionNewLable)
                {
                    // The new-server animation runs for PreOpen and PreBook regions, and is
                    // touched only when both lable_time and regionNewLable are present.
                    TweenLooper anim = regionNewLable.gameObject.GetComponent<TweenLooper>();
                    if (anim)
                    {
                        if (_region.regionState == (int)ProServerListState.ProServerListState_PreOpen || _region.regionState == (int)ProServerListState.ProServerListState_PreBook)
                        { //预约、预开、
                            anim.enabled = true;
                        }
                        else
                        {
                            anim.enabled = false;
                        }
                    }
                 }
            }
        }

        get
        {
            return _region;
        }
    }

    public bool isCurrentServer
    {
        set
        {
            // The value is stored even when CurrentLogin is missing, so the getter still reports
            // it.
            _iscurrent = value;
            if (CurrentLogin)
            {
                CurrentLogin.gameObject.SetActive(_iscurrent);
            }
        }
        get
        {
            return _iscurrent;
        }
    }
}
