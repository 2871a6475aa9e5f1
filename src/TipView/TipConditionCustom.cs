/*
 * Keeps red-dot tip flags in TipManager up to date for several game features: equipment upgrades
 * (DemonPot), hero dispatch, sprite ventures, free VIP gifts, arena rewards and biography
 * progress. Each TipCondition subclass reads the current state in StartListen, subscribes to
 * change events from player, bag, hero or feature managers, and recomputes its tip keys when a
 * relevant event arrives; StopListen removes those subscriptions. Several classes keep a snapshot
 * of the player's feature bit mask and act only when a bit's open state differs from that
 * snapshot. DemonPot spreads its per-item equipment scan over repeated ProcessMono callbacks
 * instead of doing it in one call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.Manager;
using ElviTix.Sociaty;
using RecieveNetMsgBrodcast = MainToolkit.RecieveNetMsgBrodcast;
using Random = UnityEngine.Random;

public partial class TipView
{
    /// <summary>
    /// Tracks upgrade, recast and gem tips for every hero's equipment, plus the summary tips
    /// "DemonPotWithLineup" and "DemonPotWithLineupCan" for equipment owned by heroes in any
    /// lineup.
    /// </summary>
    public class DemonPot : TipCondition
    {
        public DemonPot( string id ) : base( id )
        {
        }

        /// <summary>
        /// The running incremental scan, if any; Recheck starts a new one only when this is null or
        /// destroyed.
        /// </summary>
        ProcessMono mProcessChecker;
        /// <summary>
        /// Set by Recheck to ask the scan to rebuild its item list on its next callback; cleared
        /// once the list is rebuilt.
        /// </summary>
        bool m_checking = false;
        /// <summary>
        /// Items still to check in the current scan, taken from the front one per callback.
        /// </summary>
        List<BagData.Item> m_pendingCheckItems = new List<BagData.Item>();
        /// <summary>
        /// Snapshots of the main, order and candidate lineups, taken in StartListen and replaced in
        /// OnDataChanged when that lineup changes, so the other two lineups can still be read as
        /// they were before.
        /// </summary>
        List<int> m_preMainHeroLineup = new List<int>();
        List<int> m_preOrderHeroLineup = new List<int>();
        List<int> m_preCandidateHeroLineup = new List<int>();
        /// <summary>
        /// Summary flags for the current pass: the first for ready-now equipment tips, the second
        /// for the "Can" tips; once true they are not recomputed until Recheck or a lineup change
        /// resets them.
        /// </summary>
        bool m_hasTipPlayerHeroLineup = false;
        bool m_hasTipPlayerHeroLineupCan = false;
        /// <summary>
        /// Feature bit mask as of the last player_feature event, used to detect which feature bits
        /// changed.
        /// </summary>
        uint preFeatureCode = 0;

        /// <summary>
        /// Takes the lineup and feature snapshots before subscribing, so the first change event is
        /// compared against the state at start, then queues a full scan.
        /// </summary>
        public override void StartListen()
        {
            UpGradeWindow.isCheckEquipTips = true;
            m_preMainHeroLineup.AddRange( HeroManager.GetInstance().mainHeroLineup );
            m_preOrderHeroLineup.AddRange( HeroManager.GetInstance().orderHeroLineup );
            m_preCandidateHeroLineup.AddRange( HeroManager.GetInstance().candidateHeroLineup );
            preFeatureCode = PlayerManager.GetInstance().featureCode;

            BagData.instance.updateEventHandler.Add( OnUpdItem );
            BagData.instance.removeEventHandler.Add( OnRemoveItem );
            BagData.instance.itemCountChanged.Add( OnItemCountChanged );
            BagData.instance.equipChangeEvent.Add( OnItemEquipChanged );
            PlayerManager.GetInstance().dataChangeListeners.Add( OnDataChanged );
            HeroManager.GetInstance().heroEvents.Add( OnChangeEquip );

            Recheck();
        }

        /// <summary>
        /// Removes each of the six handlers added in StartListen.
        /// </summary>
        public override void StopListen()
        {
            BagData.instance.updateEventHandler.Remove( OnUpdItem );
            BagData.instance.removeEventHandler.Remove( OnRemoveItem );
            BagData.instance.itemCountChanged.Remove( OnItemCountChanged );
            BagData.instance.equipChangeEvent.Remove( OnItemEquipChanged );
            PlayerManager.GetInstance().dataChangeListeners.Remove( OnDataChanged );
            HeroManager.GetInstance().heroEvents.Remove( OnChangeEquip );
        }

        /// <summary>
        /// A bag update triggers a full rescan only for equipment items; other items are ignored.
        /// </summary>
        void OnUpdItem( BagData.Item item )
        {
            if ( item != null && item.isEquip && item.isEquip )
            {
                Recheck();
            }
        }

        /// <summary>
        /// Closes the upgrade or gem plan window when the equipment it shows is the one whose equip
        /// state just changed, so those windows do not go on showing that item.
        /// </summary>
        void OnItemEquipChanged( BagData.Item item )
        {
            // The action type and the shown equipment come from values the upgrade window stored
            // in the current UI state; only the four equipment-related actions are handled here.
            UpGradeWindow.ActionType actionType = (UpGradeWindow.ActionType)UIStat.currentUi.GetValue<int>( "ACTIONTYPE_NAME" );
            if( actionType==UpGradeWindow.ActionType.Equip || actionType==UpGradeWindow.ActionType.EquipRecast ||
                actionType==UpGradeWindow.ActionType.EquipUpGrade||actionType==UpGradeWindow.ActionType.GemInlay)
            {
                BagData.Item equipItem = UIStat.currentUi.GetValue<BagData.Item>( "EQUIPINFO" );
                if( equipItem != null )
                {
                    BagData.EquipAttribute attr = equipItem.equipAttr;
                    // Items are matched by equipID, not by reference.
                    if( attr.equipID == item.equipAttr.equipID )
                    {
                        if( (bool)WindowManager.instance.findWindow( "UpGradeWindow" ) )
                        {
                            WindowManager.instance.closeWindow( "UpGradeWindow" );
                        }
                        // The window is also dropped from the window sequence and its stored UI
                        // values are cleared, so it is not reopened with the old item.
                        WindowActor.Instance.RemoveWinFromSequence( "UpGradeWindow" );
                        DataManager.Instance.currentUI.RemoveValue<BagData.Item>( "EQUIPINFO" );
                        DataManager.Instance.currentUI.RemoveValue<int>( "ACTIONTYPE_NAME" );
                        UpGradeWindow.openType = String.Empty;
                    }
                }
            }

            // GemPlanWindow.ecID holds the equipID the gem plan window was opened for; an empty
            // value means no window to close. It is cleared before closing so the match is not
            // repeated.
            if( !String.IsNullOrEmpty( GemPlanWindow.ecID ) )
            {
                if( item.equipAttr.equipID == GemPlanWindow.ecID )
                {
                    GemPlanWindow.ecID = string.Empty;
                    GemPlanWindow gemPlanWindow = WindowManager.instance.findWindow( "GemPlanWindow" ) as GemPlanWindow;
                    if( null != gemPlanWindow )
                    {
                        WindowManager.instance.closeWindow( "GemPlanWindow" );
                    }
                    WindowActor.Instance.RemoveWinFromSequence( "GemPlanWindow" );
                }
            }
        }

        /// <summary>
        /// Only the level-up and recast tips of a removed equipment item are cleared here; its
        /// other per-item keys keep their last value.
        /// </summary>
        void OnRemoveItem( BagData.Item itm )
        {
            if( !itm.isEquip )
                return;

            TipManager.SetTip( string.Format( "DemonPot.EquipLvUp.{0}", itm.equipAttr.equipID ), false );
            TipManager.SetTip( string.Format( "DemonPot.EquipRecast.{0}", itm.equipAttr.equipID ), false );
        }

        /// <summary>
        /// When gem level-up is the current action and the gem being upgraded has just run out,
        /// closes the upgrade and gem plan windows and clears their stored UI values.
        /// </summary>
        void OnItemCountChanged( int gemID, int afterCount )
        {
            UpGradeWindow.ActionType actionType = (UpGradeWindow.ActionType)UIStat.currentUi.GetValue<int>( "ACTIONTYPE_NAME" );
            if( actionType == UpGradeWindow.ActionType.GemUpLv )
            {
                UpGradeWindow upGradeWindow = WindowManager.instance.findWindow( "UpGradeWindow" ) as UpGradeWindow;
                BagData.Item gemItem = UIStat.currentUi.GetValue<BagData.Item>( "GEMLVUPINFO" );
                // The count is read again from the bag, so the window closes only when the gem
                // count is 0 after the change.
                if( gemItem != null && gemItem.itemId == gemID && BagData.instance.CountItem( gemID ) == 0 )
                {
                    // If the open upgrade window reports it already upgraded, the method returns
                    // here, which skips both the window cleanup and the Recheck at the end.
                    if( upGradeWindow != null && upGradeWindow.hadUpgraded )
                    {
                        return;
                    }
                    if( null != upGradeWindow )
                    {
                        WindowManager.instance.closeWindow( "UpGradeWindow" );
                    }
                    GemPlanWindow gemPlanWindow = WindowManager.instance.findWindow( "GemPlanWindow" ) as GemPlanWindow;
                    if( null != gemPlanWindow)
                    {
                        WindowManager.instance.closeWindow( "GemPlanWindow" );
                    }
                    WindowActor.Instance.RemoveWinFromSequence( "GemPlanWindow" );
                    WindowActor.Instance.RemoveWinFromSequence( "UpGradeWindow" );
                    DataManager.Instance.currentUI.RemoveValue<BagData.Item>( "GEMLVUPINFO" );
                    DataManager.Instance.currentUI.RemoveValue<int>( "ACTIONTYPE_NAME" );
                    UpGradeWindow.openType = String.Empty;

                }
            }
            // Any other gem count change queues a full rescan, since gem counts affect inlay and
            // upgrade checks.
            Recheck();
        }

        /// <summary>
        /// Hero events trigger a rescan only when equipment changes or a new hero joins.
        /// </summary>
        void OnChangeEquip( ActorData actorData , HeroDataType type )
        {
            if( type == HeroDataType.equip || type == HeroDataType.new_join )
            {
                Recheck();
            }
        }

        /// <summary>
        /// Dispatches player attribute changes: role or level triggers a rescan, a lineup change
        /// rebuilds the lineup summary tips directly, and a feature change rescans only when one of
        /// the watched feature bits flipped.
        /// </summary>
        void OnDataChanged( int type , object value )
        {
            if( type == (int)PlayerAttType.player_roal ||
                type == (int)PlayerAttType.player_level )
            {
                Recheck();
            }
            else if( type == (int)PlayerAttType.player_heroLineup ||
                type == (int)PlayerAttType.playeer_orderHeroLineup ||
                type == (int)PlayerAttType.playeer_candidateHeroLineup )
            {

                // Both summary flags are reset because they are fully recomputed below from the
                // affected heroes.
                m_hasTipPlayerHeroLineup = false;
                m_hasTipPlayerHeroLineupCan = false;
                // Collects the current members of the changed lineup plus the snapshots of the
                // other two. Example: if the main lineup changes from {1,2} to {2,3} while the
                // order snapshot is {4}, the set is {2,3,4}; hero 1 is not included.
                HashSet<int> oldHero = new HashSet<int>();
                if( type == (int)PlayerAttType.player_heroLineup )
                {
                    foreach( int heroID in HeroManager.GetInstance().mainHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    foreach( int heroID in m_preOrderHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    foreach( int heroID in m_preCandidateHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    // The snapshot of the changed lineup is refreshed only after the set is built,
                    // so the other branches keep reading the earlier values of their lineups.
                    m_preMainHeroLineup.Clear();
                    m_preMainHeroLineup.AddRange( HeroManager.GetInstance().mainHeroLineup );
                }
                else if( type == (int)PlayerAttType.playeer_orderHeroLineup )
                {
                    foreach( int heroID in HeroManager.GetInstance().orderHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    foreach( int heroID in m_preMainHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    foreach( int heroID in m_preCandidateHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    m_preOrderHeroLineup.Clear();
                    m_preOrderHeroLineup.AddRange( HeroManager.GetInstance().orderHeroLineup );
                }
                else
                {
                    foreach( int heroID in HeroManager.GetInstance().candidateHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    foreach( int heroID in m_preMainHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    foreach( int heroID in m_preOrderHeroLineup )
                    {
                        oldHero.Add( heroID );
                    }
                    m_preCandidateHeroLineup.Clear();
                    m_preCandidateHeroLineup.AddRange( HeroManager.GetInstance().candidateHeroLineup );
                }
                // Heroes missing from heroDictionary are skipped; null equip slots are skipped
                // too.
                foreach( int heroID in oldHero )
                {
                    if( HeroManager.GetInstance().heroDictionary.ContainsKey( heroID ) )
                    {
                        ActorData hero = HeroManager.GetInstance().heroDictionary[heroID];
                        foreach( BagData.Item item in hero.equipList )
                        {
                            if( item == null )
                                continue;
                            string itemKey = string.Format( "DemonPot.EquipLvUp.{0}", item.equipAttr.equipID );
                            string itemKey2 = string.Format( "DemonPot.EquipRecast.{0}", item.equipAttr.equipID );
                            string itemKey3 = string.Format( "DemonPot.EquipGemInlay.{0}", item.equipAttr.equipID );
                            string itemKey4 = string.Format( "DemonPot.EquipGemInlay.Replace.{0}", item.equipAttr.equipID );
                            // Once any item has a ready-now tip set, the remaining items skip that
                            // lookup.
                            if(!m_hasTipPlayerHeroLineup)
                            {
                                m_hasTipPlayerHeroLineup = TipManager.HasTip( itemKey ) || TipManager.HasTip( itemKey2 ) || TipManager.HasTip( itemKey3 ) || TipManager.HasTip( itemKey4 );
                            }
                            // The "Can" check runs only while equipment tip checking is enabled
                            // and neither flag is set yet; it combines the stored CanEquipLvUp tip
                            // with fresh recast and gem inlay checks.
                            if (UpGradeWindow.isCheckEquipTips&&!m_hasTipPlayerHeroLineup&&!m_hasTipPlayerHeroLineupCan)
                            {
                                string itemKey5 = string.Format("DemonPot.CanEquipLvUp.{0}", item.equipAttr.equipID);
                                bool hasGemInlayRecast = EquipRecast.CheckAnyEquipRecast(item, false);
                                bool hasGemInlay = UpGradeWindow.CheckEquipGemInlay(item);
                                m_hasTipPlayerHeroLineupCan = TipManager.HasTip(itemKey5) || hasGemInlayRecast || hasGemInlay;
                            }
                        }
                    }
                }
                // DemonPotWithLineupCan is written only when no ready-now tip was found; otherwise
                // it keeps its previous value.
                TipManager.SetTip("DemonPotWithLineup", m_hasTipPlayerHeroLineup);
                if (UpGradeWindow.isCheckEquipTips&&!m_hasTipPlayerHeroLineup)
                {
                    TipManager.SetTip("DemonPotWithLineupCan", m_hasTipPlayerHeroLineupCan);
                }
            }
            else if( type == (int)PlayerAttType.player_feature )
            {
                // Open states of four features as they were in the previous feature mask.
                bool CopyShopOpenState = ( preFeatureCode & (uint)FeatureEntry.FCOMM_FEATURE_MONEY_CONSUMED ) != 0;
                bool exchangeOpenState = ( preFeatureCode & (uint)FeatureEntry.FCOMM_FEATURE_RESOURCE_EXCHANGE ) != 0;
                bool tongbaoShopOpenState = ( preFeatureCode & (uint)FeatureEntry.FCOMM_FEATURE_FAME_CONSUMED ) != 0;
                bool ruinsOpenStat = ( preFeatureCode & (uint)FeatureEntry.FCOMM_FEATURE_SOCIATY_RUINS ) != 0;
                bool changed = false;
                // XOR is true only when a feature's previous open state differs from the current
                // one, e.g. previous bit 0 with HasAnyFunc now true marks a change in either
                // direction.
                if( CopyShopOpenState ^ PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_MONEY_CONSUMED ) )
                {
                    changed = true;
                }
                if( exchangeOpenState ^ PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_RESOURCE_EXCHANGE ) )
                {
                    changed = true;
                }
                if( tongbaoShopOpenState ^ PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_FAME_CONSUMED ) )
                {
                    changed = true;
                }
                // A change in the guild ruins feature does not trigger a rescan; it sets the ruins
                // tip to whether guild data exists and its relics count is non-zero.
                if( ruinsOpenStat ^ PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_SOCIATY_RUINS ) )
                {
                    TipManager.SetTip("Sociaty.Activity.Ruins", SociatyManager.Instance.currData != null &&  0 != SociatyManager.Instance.currData.info.relics);
                }

                if( changed )
                {
                    Recheck();
                }
                // The snapshot is updated after all comparisons, so every bit is checked against
                // the same previous mask.
                preFeatureCode = PlayerManager.GetInstance().featureCode;
            }
        }


        /// <summary>
        /// Resets both summary flags and asks for a fresh item list; if a scan is already running
        /// it picks this up on its next callback instead of starting a second one.
        /// </summary>
        private void Recheck()
        {
            m_hasTipPlayerHeroLineup = false;
            m_hasTipPlayerHeroLineupCan = false;
            m_checking = true;
            // The implicit Unity object check is false both for null and for a destroyed process
            // object, so a finished scan is replaced by a new one.
            if( !mProcessChecker )
            {
                mProcessChecker = ProcessMono.StartProcess( "CheckDemonPot",
                                                            OnProcess ,
                                                            null ,
                                                            OnProcessEnd );
            }
        }

        /// <summary>
        /// Called repeatedly by the process; each call either rebuilds the item list or checks one
        /// item, and the return value tells the process whether to call again.
        /// </summary>
        bool OnProcess( ProcessMono process )
        {
            // The first call after Recheck only gathers equipment through HeroEquipFilter and
            // returns true, so the items are checked one per later call.
            if( m_checking )
            {
                m_pendingCheckItems.Clear();
                Filter<BagData.Item> equipFilter = new HeroEquipFilter( false );
                List<BagData.Item> equipments = BagData.instance.FindEquipments( equipFilter );
                m_pendingCheckItems.AddRange( equipments );
                m_checking = false;
                return true;
            }

            // With no items left, the scan goes on only if a Recheck arrived in the meantime. With
            // no equipment at all, the final DemonPotWithLineupCan update below never runs.
            if( m_pendingCheckItems.Count == 0 )
            {
                return m_checking;
            }

            // Items are taken from the front, so they are checked in the order FindEquipments
            // returned them.
            BagData.Item item = m_pendingCheckItems[0];
            m_pendingCheckItems.RemoveAt( 0 );
            // Computed after removal, so it is false for the last item, which lets the end-of-scan
            // step below run.
            bool bHasNext = m_pendingCheckItems.Count > 0;

            if( item != null && item.isEquip )
            {
                // Two sets of checks are made per item: CheckEquipCanLvUp/CheckEquipCanUpgrade,
                // recast with true and CheckEquipCanGemInlay feed the plain keys, while
                // CheckEquipLvUp/CheckEquipUpgrade, recast with false and CheckEquipGemInlay feed
                // the "Can" keys.
                bool hasLvUp = item.isEquip && ( UpGradeWindow.CheckEquipCanLvUp( item ) || UpGradeWindow.CheckEquipCanUpgrade( item ) );
                bool hasGemInlayRecast = item.isEquip && EquipRecast.CheckAnyEquipRecast( item , true );

                bool hasGemInlay = item.isEquip && UpGradeWindow.CheckEquipCanGemInlay( item );

                int[] hasGemReplace = UpGradeWindow.CheckEquipGemCanReplace( item );
                bool hasLvUpCan = item.isEquip && ( UpGradeWindow.CheckEquipLvUp( item ) || UpGradeWindow.CheckEquipUpgrade( item ) );
                bool hasGemInlayRecastCan = item.isEquip && EquipRecast.CheckAnyEquipRecast( item , false );

                bool hasGemInlayCan = item.isEquip && UpGradeWindow.CheckEquipGemInlay( item );

                // Per-item keys include the equipID, so each equipment item has its own tip, e.g.
                // "DemonPot.CanEquipLvUp.<equipID>".
                TipManager.SetTip( string.Format( "DemonPot.CanEquipLvUp.{0}" , item.equipAttr.equipID ) ,
                                   hasLvUpCan );
                TipManager.SetTip( string.Format( "DemonPot.CanEquipRecast.{0}" , item.equipAttr.equipID ) ,
                                   hasGemInlayRecastCan );
                TipManager.SetTip( string.Format( "DemonPot.CanEquipGemInlay.{0}" , item.equipAttr.equipID ) ,
                                   hasGemInlayCan );

                TipManager.SetTip( string.Format( "DemonPot.EquipLvUp.{0}" , item.equipAttr.equipID ) ,
                                   hasLvUp );
                TipManager.SetTip( string.Format( "DemonPot.EquipRecast.{0}" , item.equipAttr.equipID ) ,
                                   hasGemInlayRecast );
                TipManager.SetTip( string.Format( "DemonPot.EquipGemInlay.{0}" , item.equipAttr.equipID ) ,
                                   hasGemInlay );
                // The gem mount point list parsed from pro6 gets one tip per index only when it
                // has more than one entry, keyed by the value at that index. Example: values [3,5]
                // give keys "DemonPot.EquipLvUp.<id>.3" and "DemonPot.EquipLvUp.<id>.5".
                List<int> gemQualityMountPoint = MainToolkit.IntoIntList( item.itemInfo.pro6 , true );
                if( gemQualityMountPoint.Count > 1 )
                {
                    for( int iLoop = 0 ; iLoop < gemQualityMountPoint.Count ; iLoop++ )
                    {
                        bool hasGemLvUp = item.isEquip && UpGradeWindow.CheckEquipCanUpgrade( item , iLoop );
                        TipManager.SetTip( string.Format( "DemonPot.EquipLvUp.{0}.{1}" , item.equipAttr.equipID , gemQualityMountPoint[iLoop] ) ,
                                           hasGemLvUp );
                    }
                }
                // Each slot of the replace result gets its own tip,
                // "DemonPot.EquipGemInlay.Replace.<id>.<index>", true when non-zero; hasGemReppace
                // is true if any slot is non-zero. Example: [0,2,0] sets slot 1 true, slots 0 and
                // 2 false, and the flag true.
                bool hasGemReppace = false;
                for( int iLoop = 0 ; iLoop < hasGemReplace.Length ; iLoop++ )
                {
                    if( !hasGemReppace )
                    {
                        hasGemReppace = !( hasGemReplace[iLoop] == 0 );
                    }
                    TipManager.SetTip( string.Format( "DemonPot.EquipGemInlay.Replace.{0}." , item.equipAttr.equipID ) + iLoop , !( hasGemReplace[iLoop] == 0 ) );
                }

                // The item counts for the summary tips only when its owner is in the candidate,
                // main or order lineup.
                bool hasLineup = false;
                if( item.isEquip )
                {
                    hasLineup = HeroManager.GetInstance().candidateHeroLineup.Contains( item.equipAttr.ownerID )
                   || HeroManager.GetInstance().mainHeroLineup.Contains( item.equipAttr.ownerID )
                   || HeroManager.GetInstance().orderHeroLineup.Contains( item.equipAttr.ownerID );
                }
                               


                // While no item has qualified yet, the summary tip is rewritten after each item;
                // after the first qualifying item it stays true for the rest of the scan.
                if ( !m_hasTipPlayerHeroLineup )
                {
                    m_hasTipPlayerHeroLineup = hasLineup && ( hasLvUp || hasGemInlayRecast || hasGemInlay || hasGemReppace );
                    TipManager.SetTip( "DemonPotWithLineup" , m_hasTipPlayerHeroLineup );
                }


                // Latched the same way, but only written to TipManager at the end of the scan.
                if (UpGradeWindow.isCheckEquipTips&&!m_hasTipPlayerHeroLineupCan)
                {
                    m_hasTipPlayerHeroLineupCan = hasLineup && ( hasLvUpCan || hasGemInlayRecastCan || hasGemInlayCan);
                }
            }

            // At the last item, the "Can" summary is published only if no ready-now summary tip is
            // set, so at most one of the two summaries is freshly raised per scan.
            if ( !bHasNext && !TipManager.HasTip("DemonPotWithLineup") )
            {
                if (UpGradeWindow.isCheckEquipTips)
                {
                    TipManager.SetTip( "DemonPotWithLineupCan" , m_hasTipPlayerHeroLineupCan );
                }
            }
            // The scan continues while items remain or a rescan is pending, and only while UIStat
            // reports flag 1<<1 (value 2); returning false ends the process and OnProcessEnd runs.
            return ( bHasNext || m_checking ) && UIStat.HasAnyFlags( 1<<1 );
        }

        /// <summary>
        /// Drops unchecked items so a later scan starts from a freshly built list.
        /// </summary>
        void OnProcessEnd( ProcessMono process )
        {
            m_pendingCheckItems.Clear();
        }
    }

    /// <summary> 派遣武将 </summary>
    public class DispatchTips : TipCondition
    {
        /// <summary>
        /// Feature mask and dispatch open state captured in StartListen; featureCode is refreshed
        /// on each feature event, IsDispatchOpenState is not.
        /// </summary>
        private uint featureCode;
        private bool IsDispatchOpenState;

        public DispatchTips( string tipKey )
            : base( tipKey )
        {
        }

        /// <summary>
        /// Sets the tips from current dispatch data right away, then listens for dispatch events
        /// 512 and 1024 and for player feature changes.
        /// </summary>
        public override void StartListen()
        {
            featureCode = PlayerManager.GetInstance().featureCode;
            IsDispatchOpenState = PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_DISPATCH );

            DispatchManager.Instance.dispatchDataEvent.AddIDataEventListener( OnDispCompleteChange , 512 );
            DispatchManager.Instance.dispatchDataEvent.AddIDataEventListener( OnDispDone , 1024 );
            PlayerManager.GetInstance().dataChangeListeners.Add( OnDataChanged );

            bool isHaveDone = DispatchManager.Instance.IsHaveDone();
            TipManager.SetTip( "DispatchTips.Done" , isHaveDone );
            // "DispatchTips.Residue" is only written while no dispatch is done; when one is done
            // it keeps its previous value.
            if( !isHaveDone )
            {
                bool isNotMaxHero = DispatchManager.Instance.IsCanDispatchHero();
                TipManager.SetTip( "DispatchTips.Residue" , isNotMaxHero );
            }
        }
        
        public override void StopListen()
        {
            DispatchManager.Instance.dispatchDataEvent.RemoveIDataEventListener( OnDispCompleteChange , 512 );
            DispatchManager.Instance.dispatchDataEvent.RemoveIDataEventListener( OnDispDone , 1024 );
            PlayerManager.GetInstance().dataChangeListeners.Remove( OnDataChanged );
        }

        /// <summary>
        /// 派遣时间发生变化时，是否有派遣完成
        /// </summary>
        public void OnDispCompleteChange( int type , System.Object data )
        {
            // The listener is registered for event 512, and the type check ignores any other event
            // type passed in.
            if( type == 512 )
            {
                bool isHaveDone = DispatchManager.Instance.IsHaveDone();
                TipManager.SetTip( "DispatchTips.Done" , isHaveDone );
                if( !isHaveDone )
                {
                    bool isNotMaxHero = DispatchManager.Instance.IsCanDispatchHero();
                    TipManager.SetTip( "DispatchTips.Residue" , isNotMaxHero );
                }
            }
        }

        /// <summary>
        /// 派遣有完成
        /// </summary>
        public void OnDispDone( int type , System.Object data )
        {
            if( type == 1024 )
            {
                bool isHaveDone = DispatchManager.Instance.IsHaveDone();
                TipManager.SetTip( "DispatchTips.Done" , isHaveDone );
                if( !isHaveDone )
                {
                    bool isNotMaxHero = DispatchManager.Instance.IsCanDispatchHero();
                    TipManager.SetTip( "DispatchTips.Residue" , isNotMaxHero );
                }
            }
        }

        /// <summary>
        /// Refreshes the dispatch tips when the dispatch feature bit flips, but only if the feature
        /// was closed when StartListen ran.
        /// </summary>
        private void OnDataChanged( int type , object value )
        {
            if( type == (int)PlayerAttType.player_feature )
            {
                bool openState = ( featureCode & (uint)FeatureEntry.FCOMM_FEATURE_DISPATCH ) != 0;
                bool changed = false;

                if( openState ^ PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_DISPATCH ) )
                {
                    changed = true;
                }
                // IsDispatchOpenState is fixed at StartListen, so once the feature was open at
                // start, later flips never refresh here.
                if( changed && !IsDispatchOpenState )              
                {
                    bool isHaveDone = DispatchManager.Instance.IsHaveDone();
                    TipManager.SetTip( "DispatchTips.Done" , isHaveDone );
                    if( !isHaveDone )
                    {
                        bool isNotMaxHero = DispatchManager.Instance.IsCanDispatchHero();
                        TipManager.SetTip( "DispatchTips.Residue" , isNotMaxHero );
                    }
                }
                featureCode = PlayerManager.GetInstance().featureCode;
            }
        }
    }

    /// <summary>
    /// Keeps the done and remaining-times tips of four sprite venture slots, keyed
    /// "SpriteTips.Done.&lt;i&gt;" and "SpriteTips.Residue.&lt;i&gt;" for i from 0 to 3.
    /// </summary>
    public class SpriteTips : TipCondition
    {
        private uint featureCode;
        private bool IsChoseHero;

        public SpriteTips( string tipKey )
            : base( tipKey )
        {
        }

        public override void StartListen()
        {
            featureCode = PlayerManager.GetInstance().featureCode;
            IsChoseHero = PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_ELF_GHOST );


            DataManager.Instance.spriteVenture.dataEventManager.AddIDataEventListener( CheckDone , 2048 );
            PlayerManager.GetInstance().dataChangeListeners.Add( OnDataChanged );
            // Residue is written only for slots that are not done, so a done slot keeps its
            // previous residue value.
            for( int i = 0 ; i < 4 ; i++ )
            {
                bool bDone = DataManager.Instance.spriteVenture.IsHaveDone( i );
                TipManager.SetTip( "SpriteTips.Done." + i , bDone );
                if( !bDone )
                {
                    bool bResidue = DataManager.Instance.spriteVenture.IsHaveProduceTimes( i );
                    TipManager.SetTip( "SpriteTips.Residue." + i , bResidue );
                }
            }
        }

        public override void StopListen()
        {
            DataManager.Instance.spriteVenture.dataEventManager.RemoveIDataEventListener( CheckDone , 2048 );
            PlayerManager.GetInstance().dataChangeListeners.Remove( OnDataChanged );
        }
        public void CheckDone( int type , System.Object data )
        {
            if( type == 2048 )
            {
                for( int i = 0 ; i < 4 ; i++ )
                {
                    bool bDone = DataManager.Instance.spriteVenture.IsHaveDone( i );
                    TipManager.SetTip( "SpriteTips.Done." + i , bDone );
                    if( !bDone )
                    {
                        bool bResidue = DataManager.Instance.spriteVenture.IsHaveProduceTimes( i );
                        TipManager.SetTip( "SpriteTips.Residue." + i , bResidue );
                    }
                }
            }
        }
        private void OnDataChanged( int type , object value )
        {
            if( type == (int)PlayerAttType.player_feature )
            {
                bool openState = ( featureCode & (uint)FeatureEntry.FCOMM_FEATURE_ELF_GHOST ) != 0;
                bool changed = false;

                if( openState ^ PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_ELF_GHOST ) )
                {
                    changed = true;
                }
                // Acts only on a flip of the sprite feature bit and only when the feature was
                // closed at StartListen.
                if( changed && !IsChoseHero )
                {
                    // A sync request is sent with no response handler here; the loop that follows
                    // reads the sprite data held locally at that moment.
                    CSSpriteSync syncMsg = PacketDistributed.CreatePacket( MessageID.CSSpriteSync ) as CSSpriteSync;
                    MainToolkit.Instance.Request( syncMsg , MessageID.SCSpriteSync );
                    for( int i = 0 ; i < 4 ; i++ )
                    {
                        bool bDone = DataManager.Instance.spriteVenture.IsHaveDone( i );
                        TipManager.SetTip( "SpriteTips.Done." + i , bDone );
                        if( !bDone )
                        {
                            bool bResidue = DataManager.Instance.spriteVenture.IsHaveProduceTimes( i );
                            TipManager.SetTip( "SpriteTips.Residue." + i , bResidue );
                        }
                    }
                }
                featureCode = PlayerManager.GetInstance().featureCode;
            }
            // A copyPoint change also refreshes all four slots, since it may change the remaining
            // times.
            if( type == (int)PlayerAttType.player_copyPoint )
            {
                for( int i = 0 ; i < 4 ; i++ )
                {
                    bool bDone = DataManager.Instance.spriteVenture.IsHaveDone( i );
                    TipManager.SetTip( "SpriteTips.Done." + i , bDone );                 
                    if( !bDone )
                    {
                        bool bResidue = DataManager.Instance.spriteVenture.IsHaveProduceTimes( i );
                        TipManager.SetTip( "SpriteTips.Residue." + i , bResidue );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maintains one "Vip.free.&lt;level&gt;" tip per VIP level that has a free, still-available
    /// gift the player's level qualifies for.
    /// </summary>
    public class PlayerTips : TipCondition
    {
        public PlayerTips( string tipKey )
            : base( tipKey )
        {
        }

        public override void StartListen()
        {
            CheckVipRewards();
            PlayerManager.GetInstance().dataChangeListeners.Add( OnPlayerChanged );
        }

        public override void StopListen()
        {
            PlayerManager.GetInstance().dataChangeListeners.Remove( OnPlayerChanged );
        }

        void OnPlayerChanged( int type , object value )
        {
        }

        /// <summary>
        /// Adds a tip for each qualifying gift's VIP level, then removes the tips of every level
        /// from maxVipLevel down to 1 that got none. Example: player level 3 with free stocked
        /// gifts for levels 1 and 2 keeps tips 1 and 2 and removes 3 up to the maximum.
        /// </summary>
        public static void CheckVipRewards()
        {
            var vipgoods = GoodsManager.Instance.FindGoods( new GoodsShopFitler( (int)GoodsConfig.GoodsShopType.shopTypeVipGift ) );
            // With no VIP gift goods the method returns before the removal loop, so existing tips
            // are left as they are.
            if( vipgoods == null || vipgoods.Count == 0 )
                return;
            HashSet<int> hadFreegoods = new HashSet<int>();
            for( int i = 0 ; i < vipgoods.Count ; i++ )
            {
                GoodsObject vipinfo = vipgoods[i];
                // A gift qualifies when its price currency is 0, its limit count is above 0 and
                // the player's VIP level is at least the gift's VIP level.
                if( vipinfo.shop.priceCurrency == 0 &&
                    vipinfo.limitCount > 0 &&
                    PlayerManager.GetInstance().vipLevel >= vipinfo.GetGoodsConfig().vipLevel )
                {
                    hadFreegoods.Add( vipinfo.GetGoodsConfig().vipLevel );
                    TipManager.AddTip( "Vip.free." + vipinfo.GetGoodsConfig().vipLevel );
                }
            }
            // Level 0 is never removed by this loop.
            for( int i = PlayerManager.GetInstance().maxVipLevel ; i > 0 ; i-- )
            {
                if( !hadFreegoods.Contains( i ) )
                {
                    TipManager.RemoveTip( "Vip.free." + i );
                }
            }
        }
        /// <summary>
        /// A player_vip change recomputes the VIP tips before returning the base condition result.
        /// </summary>
        public override bool CheckCondition( int type )
        {

            var tip = (PlayerAttType)type;
            if( tip == PlayerAttType.player_vip )
            {
                CheckVipRewards();
            }

            return base.CheckCondition( type );
        }
    }

    /// <summary>
    /// Sets "Arena.Red" and "Arena.Playoff" from two server requests sent at start and whenever the
    /// player's total daily arena wins are 0 after an update.
    /// </summary>
    public class ArenaTips : TipCondition
    {
        public ArenaTips( string tipKey )
            : base( tipKey ) { }

        public override void StartListen()
        {
            CheckArenaTips();
            PlayerManager.GetInstance().dataChangeListeners.Add( OnPlayerChanged );
        }

        public override void StopListen()
        {
            PlayerManager.GetInstance().dataChangeListeners.Remove( OnPlayerChanged );
        }

        /// <summary>
        /// Only the daily-win attribute is handled, and the requests are sent again only when
        /// arenaAllDayWin is 0.
        /// </summary>
        void OnPlayerChanged( int type , object value )
        {
            var player_type = (PlayerAttType)type;
            if( player_type != PlayerAttType.player_arena_point_daywin )
                return;

            if( PlayerManager.GetInstance().arenaAllDayWin == 0 )
            {
                CheckArenaTips();
            }
        }
        /// <summary>
        /// Weekly reward value from the last reward record response; it starts at 0 and is read by
        /// the race info handler.
        /// </summary>
        private int weeklyRank;
        /// <summary>
        /// Sends the reward record request for three reward types and the race info request; their
        /// responses are handled separately, in whatever order they arrive.
        /// </summary>
        private void CheckArenaTips()
        {
            CSGetRewardRecord msg = (CSGetRewardRecord)PacketDistributed.CreatePacket( MessageID.CSGetRewardRecord );
            msg.AddTypes( (uint)ArenaRewardType.Arena_Reward_Weekly );
            msg.AddTypes( (uint)ArenaRewardType.Arena_Reward_Winning_Streak );
            msg.AddTypes( (uint)ArenaRewardType.Arena_Reward_Personal_Task );
            MainToolkit.Instance.Request( msg , MessageID.SCGetRewardRecord , HandleGetRewardRecord );


            CSGetArenaRaceInfo msgGetRace = (CSGetArenaRaceInfo)PacketDistributed.CreatePacket( MessageID.CSGetArenaRaceInfo );
            MainToolkit.Instance.Request( msgGetRace , MessageID.SCGetArenaRaceInfo , onGetRaceInfoHandle );
        }
        /// <summary>
        /// On return code 0, stores the weekly reward value and shows "Arena.Red" when it is above
        /// 0; any other code leaves the tip and weeklyRank unchanged.
        /// </summary>
        private void HandleGetRewardRecord( int returnCode , object netMsg )
        {
            if( returnCode == 0 )
            {
                SCGetRewardRecord scRecord = netMsg as SCGetRewardRecord;
                weeklyRank = scRecord.canGetWeeklyReward;

                TipManager.SetTip( "Arena.Red" , weeklyRank > 0 );
            }
        }
        /// <summary>
        /// Only a successful response with batch -1 is handled; in the done phase it sets the
        /// playoff tip, in the parties phase it may raise "Arena.Red".
        /// </summary>
        private void onGetRaceInfoHandle( int returnCode , object netMsg )
        {
            if( returnCode == 0 )
            {
                SCGetArenaRaceInfo scfun = netMsg as SCGetArenaRaceInfo;
                if( scfun.arenaRaceParam.batch == -1 )
                {
                    if( scfun.arenaRaceParam.phase == (uint)ArenaLib.ArenaRacePhase.ARENA_RACE_DONE )
                    {
                        // The playoff tip is shown until a boolean user pref stored under
                        // ArenaWindow.related plus the round ID is true.
                        string prefKey = ArenaWindow.related + scfun.arenaRaceParam.roundID;
                        TipManager.SetTip( "Arena.Playoff" , !RecordManager.Instance.userPrefs.GetBoolean( prefKey , false ) );
                    }

                    else if( scfun.arenaRaceParam.phase == (uint)ArenaLib.ArenaRacePhase.ARENA_RACE_PARTIES )
                    {
                        // Uses configured constant 297 as the win limit. weeklyRank may still hold
                        // its earlier value if the reward record response has not arrived yet;
                        // this branch only sets the tip to true, never false.
                        int winDay = MainToolkit.ConstInteger( 297 );
                        if( 0 == weeklyRank && PlayerManager.GetInstance().arenaAllDayWin < winDay )
                        {
                            TipManager.SetTip( "Arena.Red" , true );
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Keeps "BiographyTips.Step" and "BiographyTips.Skill" in step with the player's biography
    /// progress.
    /// </summary>
    public class BiographyTips : TipCondition
    {
        private uint featureCode;
        private bool IsBiograph;

        public BiographyTips( string tipKey )
            : base( tipKey )
        {
        }

        public override void StartListen()
        {
            featureCode = PlayerManager.GetInstance().featureCode;
            IsBiograph = PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_BIOGRAPHY );

            PlayerManager.GetInstance().dataChangeListeners.Add( OnDataChanged );
            DataManager.Instance.memoirData.changeUpdate += CheckChanged;
            // The step tip is shown when biographyStep is at least configured constant 299.
            bool isStep = ( PlayerManager.GetInstance().biographyStep >= MainToolkit.ConstInteger( 299 ) ) ? true : false;
            TipManager.SetTip( "BiographyTips.Step" , isStep );           
        }
        public override void StopListen()
        {
            DataManager.Instance.memoirData.changeUpdate -= CheckChanged;
            PlayerManager.GetInstance().dataChangeListeners.Remove( OnDataChanged );
        }

        /// <summary>
        /// On event 4096, only the entry at index m_GameBiography.skill - 1 is looked at, and only
        /// if it is within both skillCfg and skillUpInfo. Example: skill 2 reads skillUpInfo[1]; a
        /// non-zero value sets the tip true.
        /// </summary>
        public void CheckChanged( int evtType , object evtArg )
        {
            if( evtType == 4096 )
            {
                for( int i = 0 ; i < DataManager.Instance.memoirData.skillCfg.Count ; i++ )
                {
                    // If skill is 0 or the index is out of range, no entry matches and the skill
                    // tip keeps its previous value.
                    if( i < DataManager.Instance.memoirData.skillUpInfo.Count && BiographyManager.GetInstance().m_GameBiography.skill - 1 == i )
                    {
                        bool canLevelUp = DataManager.Instance.memoirData.skillUpInfo[i] != 0 ? true : false;
                        TipManager.SetTip( "BiographyTips.Skill" , canLevelUp );
                    }
                }

            }

        }
        /// <summary>
        /// A biography feature flip, only while the feature was closed at StartListen, sends a sync
        /// request; a biographyStep change recomputes the step tip.
        /// </summary>
        private void OnDataChanged( int type , object value )
        {
            if( type == (int)PlayerAttType.player_feature )
            {
                bool openState = ( featureCode & (uint)FeatureEntry.FCOMM_FEATURE_BIOGRAPHY ) != 0;
                bool changed = false;

                if( openState ^ PlayerManager.GetInstance().HasAnyFunc( (uint)FeatureEntry.FCOMM_FEATURE_BIOGRAPHY ) )
                {
                    changed = true;
                }
                // IsBiograph is fixed at StartListen, so this request is sent only when the
                // feature was closed then.
                if( changed && !IsBiograph )
                {
                    CSBiographySync msg = (CSBiographySync)PacketDistributed.CreatePacket( MessageID.CSBiographySync );
                    MainToolkit.Instance.Request( msg , MessageID.SCBiographySyncRet );
                }
                featureCode = PlayerManager.GetInstance().featureCode;
            }
            // Uses the same threshold as StartListen, so the step tip follows biographyStep both
            // at start and on later changes.
            if( type == (int)PlayerAttType.player_biographyStep )
            {
                bool isStep = ( PlayerManager.GetInstance().biographyStep >= MainToolkit.ConstInteger( 299 ) ) ? true : false;
                TipManager.SetTip( "BiographyTips.Step" , isStep );           
            }
 
        }
    }
}
