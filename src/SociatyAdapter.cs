/*
 * Drives the gang main window. On Start it closes itself when the player has no gang; otherwise it
 * registers for SociatyManager gang events, requests gang data that is not loaded yet, and blocks
 * main building clicks. Update fills the level and name labels once, as soon as get_gang is set
 * and my_gang exists, and then re-enables the building. It also asks for the member list when the
 * loaded data was more than a minute old. The event handlers keep labels current or leave the
 * window, and OnDestroy removes the listeners and re-enables the building.
 */
using ElviTix;
using Wnm;
using UnityEngine;
using Newtonsoft.Json.Linq;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

public class SociatyAdapter : WindowAdapter {

    public UILabel m_labelID;

    public UILabel m_labelLvInfo;
    public UILabel m_labelLvBuilding;
    public UILabel m_labelLvTech;

    public UILabel m_labelLvSocatyMachineBeast;
    public ButtonAgent socially_clean_the_devil;

    public ButtonAgent btn_sociaty_chart;


    /// <summary>
    /// Set by Start and by the gang-loaded event; Update clears it after one label refresh.
    /// </summary>
    bool get_gang = false;
    /// <summary>
    /// Set in Start when the gang data is stale; Update then requests the member list once.
    /// </summary>
    bool down_gang_data = false;
    /// <summary>
    /// Kept so that OnDestroy can remove the DataChange handler from the same object.
    /// </summary>
    SociatyMachineBeast m_machine_beast;

    void Start() {

        if( btn_sociaty_chart )
            btn_sociaty_chart.onClick = BtnSociatyCharts_Click;

        if( socially_clean_the_devil )
            socially_clean_the_devil.onClick = BtnSociatyDevilClean_Click;

        AudioSystem.instance.play( 53, null, AudioSystem.SwitchType.Fade, null );

        if( SociatyManager.instance != null ) {

            //弹出界面时禁止点 building
            MainBuilding.SetDisableEvent( true, this );

            get_gang = true;
            // A member without a gang id cannot use this window, so it closes before any listener
            // is registered.
            if( SociatyManager.instance.my_gang_member.gang_id == 0 ) {

                WindowActor.instance.CloseWindowTotally( WindowName.SociatyType, false );
                return;
            }

            if( SociatyManager.instance.my_gang == null ) {

                // The load answer arrives as load_my_gang, or as an error, to the handlers
                // registered below.
                SociatyManager.instance.PrepareSociatyDatas( true );
            }

            WindowActor.instance.CloseWindowTotally( "SociatyJoin", true );

            SociatyManager.instance.AddEventListener( Event_LoadedMyGang, GangEvent.load_my_gang );
            SociatyManager.instance.AddEventListener( Event_Error, GangEvent.error );
            SociatyManager.instance.AddEventListener( Event_QuitGang, GangEvent.quit_member );
            SociatyManager.instance.AddEventListener( Event_Upgraded, GangEvent.gang_upgraded );

            if( SociatyManager.instance.my_gang != null ) {

                // A gang without a machine beast gets an empty one, so DataChange always has an
                // object to listen to.
                m_machine_beast = SociatyManager.instance.my_gang.machine_beast;
                if( m_machine_beast == null ) {

                    SociatyManager.instance.my_gang.machine_beast = new SociatyMachineBeast();
                    m_machine_beast = SociatyManager.instance.my_gang.machine_beast;
                }
                else {

                    if( m_machine_beast.table != null )
                        m_labelLvSocatyMachineBeast.text = "Lv" + m_machine_beast.level;
                }

                m_machine_beast.on_data_change += DataChange;
            }

            string param = RecordManager.instance.user_profile.GetString( "sociaty.last.in", "0" );
            long Last = long.Parse( param );

            JDateTime now;
            now = default( JDateTime );
            // The configured constant times 60 and the current date go to TheDayBegin; the
            // resulting start of day is saved as a millisecond timestamp under sociaty.last.in.
            int time_stamp = MainToolkit.ConstInteger( 25 ) * 60;
            now = new JDateTime( MoDateUtil.TheDayBegin( JDateTime.now.dt, time_stamp ) );
            RecordManager.instance.user_profile.SetString( "sociaty.last.in", now.msTimestamp.ToString() );

            // Stale means the last data tick is more than 60 seconds of real time old. Example:
            // now 500, tick 430 is below 440, so the members are fetched again.
            if( SociatyManager.instance.my_gang != null && SociatyManager.instance.my_gang.last_data_tick < Time.realtimeSinceStartup - 60 ) {

                down_gang_data = true;
            }
        }
        else {

            WindowActor.instance.CloseWindowTotally( WindowName.SociatyType, false );
        }
    }

    /// <summary>
    /// Matches each registration made in Start and re-enables the main building whatever state the
    /// window ended in.
    /// </summary>
    void OnDestroy() {

        if( SociatyManager.instance != null ) {

            SociatyManager.instance.RemoveEventListener( Event_LoadedMyGang, GangEvent.load_my_gang );
            SociatyManager.instance.RemoveEventListener( Event_Error, GangEvent.error );
            SociatyManager.instance.RemoveEventListener( Event_QuitGang, GangEvent.quit_member );
            SociatyManager.instance.RemoveEventListener( Event_Upgraded, GangEvent.gang_upgraded );
        }

        if( m_machine_beast != null ) {

            m_machine_beast.on_data_change -= DataChange;
        }

        MainBuilding.SetDisableEvent( false, this );
    }

    /// <summary>
    /// 获取Gang
    /// </summary>
    void Event_LoadedMyGang( GangEvent type, object sender, params object[] args ) {

        // Update fills the labels on its next frame, now that my_gang exists.
        get_gang = true;

        m_machine_beast = SociatyManager.instance.my_gang.machine_beast;
        if( m_machine_beast == null ) {

            SociatyManager.instance.my_gang.machine_beast = new SociatyMachineBeast();
            m_machine_beast = SociatyManager.instance.my_gang.machine_beast;
        }

        m_machine_beast.on_data_change += DataChange;
    }

    void Event_Error( GangEvent id, object err_id, params object[] param_list ) {

        // The error payload carries the failing event as a boxed number; only a failed gang load
        // is handled, by returning to the main window.
        GangEvent event_id = (GangEvent)(int)err_id;
        switch( event_id ) {

        case GangEvent.load_my_gang: {

            WindowActor.instance.JumpToWindow( "MainWindow", WindowActor.JumpType.forback, null, null );

            break;
        }

        }
    }

    void Event_QuitGang( GangEvent id, object sender, params object[] param_list ) {

        GangMember member_beast = param_list[0] as GangMember;
        // Only the local player's own quit closes the window; other members leaving are ignored
        // here.
        if( member_beast != null && member_beast.is_mine ) {

            WindowActor.instance.CloseWindowTotally( WindowName.SociatyType, false );
        }
    }

    void Event_Upgraded( GangEvent id, object sender, params object[] param_list ) {

        GangBuilding building = param_list[0] as GangBuilding;
        UILabel building_level_label;
        // Each upgraded building type maps to its own level label; other types update nothing.
        if( building.type == (int)GangBuildingType.MAIN_BUILDING ) {

            building_level_label = m_labelLvInfo;
        }
        else if( building.type == (int)GangBuildingType.TECH_MEMU ) {

            building_level_label = m_labelLvTech;
        }
        else if( building.type == (int)GangBuildingType.BUILDING_MENU ) {

            building_level_label = m_labelLvBuilding;
        }
        else {

            building_level_label = null;
        }

        if( building_level_label ) {

            building_level_label.text = "Lv" + building.level;
        }
    }

    void Update() {

        if( get_gang && SociatyManager.instance.my_gang != null ) {

            get_gang = false;
            SociatyGang my_gang = SociatyManager.instance.my_gang;

            // The gang data is present, so building clicks blocked in Start are allowed again.
            MainBuilding.SetDisableEvent( false, this );

            if( m_labelLvInfo ) {

                m_labelLvInfo.text = "Lv" + my_gang.main_building.level;
            }

            if( m_labelLvBuilding ) {

                m_labelLvBuilding.text = "Lv" + my_gang.building_menu.level;
            }

            if( m_labelLvTech ) {

                m_labelLvTech.text = "Lv" + my_gang.gang_warehouse.level;
            }

            if( m_labelID ) {

                m_labelID.text = my_gang.name;
            }
        }

        // Waits for my_gang to exist, so a request marked stale is not lost while the data is
        // still loading.
        if( down_gang_data && SociatyManager.instance.my_gang != null ) {

            down_gang_data = false;
            SociatyManager.instance.my_gang.GetMembers();
        }
    }

    void DataChange( DataChangeType type, object data ) {

        // Only an upgrade or a newly gained beast changes the shown level; other change types are
        // ignored.
        if( type == DataChangeType.upgrade || type == DataChangeType.getBeast ) {

            if( m_labelLvSocatyMachineBeast )
                m_labelLvSocatyMachineBeast.text = "Lv" + m_machine_beast.level;
        }
    }

    void BtnSociatyCharts_Click( GameObject obj ) {

        ChartsMainWindow.OpenSelectCharts( RankMethod.rank_gang );
    }

    void BtnSociatyDevilClean_Click( GameObject obj ) {

        WindowActor.instance.RedirectToWindow( "PainkillWindow", WindowActor.JumpType.forward, null );
    }
}
