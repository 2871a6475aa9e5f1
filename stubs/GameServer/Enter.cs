// Stand-in for the game's server: the other requests that entering the game sends, one after the
// other (GGameGateWay), each answered from the account's state. A new player has no activity gaps,
// random copies, sales, dispatches, orders or sprites yet, so those
// replies carry empty lists; other areas fill them as their jobs join.
namespace GameServer
{
    using com.elvitix.mo.message;

    public partial class Server
    {
        private bool SignedIn(Request request)
        {
            if (request.Account == null)
            {
                request.Error((int)ErrorType.E_RC_PLAYER_TOKEN_INVALID);
                return false;
            }
            return true;
        }

        [Handles(MessageID.CSGetActivityGap)]
        private void GetActivityGap(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetActivityGap ret = Request.New<SCGetActivityGap>(MessageID.SCGetActivityGap);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetRandCopy)]
        private void GetRandCopy(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetRandCopy ret = Request.New<SCGetRandCopy>(MessageID.SCGetRandCopy);
            this.AddRuins(request.Account, ret);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetArtifact)]
        private void GetArtifact(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetArtifact ret = Request.New<SCGetArtifact>(MessageID.SCGetArtifact);
            foreach (Artifact artifact in request.Account.Artifacts.Values)
            {
                ret.AddArtifactInfo(ArtifactMessage(artifact));
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSSyncSale)]
        private void SyncSale(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCSyncSale ret = Request.New<SCSyncSale>(MessageID.SCSyncSale);
            ret.Info = Sale(request.Account);
            ret.SyncSaleRewardCount = request.Account.SaleRewardTaken ? 1 : 0;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSDispatchSync)]
        private void DispatchSync(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCDispatchSync ret = Request.New<SCDispatchSync>(MessageID.SCDispatchSync);
            ret.SetDispatchInfo(this.DispatchInfo(request.Account));
            foreach (ElviTix.TableUtility.TableBase row in Tables.All<ElviTix.TableUtility.DispatchTaskType>().Values)
            {
                ret.AddMissionInfo(Mission(request.Account, row.DropID));
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The task data arrays (HS, DS) of the account; a new player's are all 0.
        /// </summary>
        [Handles(MessageID.CSGetDatas)]
        private void GetDatas(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetDatas ret = Request.New<SCGetDatas>(MessageID.SCGetDatas);
            foreach (int value in request.Account.HSData)
            {
                ret.AddHSData(value);
            }
            foreach (int value in request.Account.DSData)
            {
                ret.AddDSData(value);
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Billing is not here: the account has no orders, paid or not.
        /// </summary>
        [Handles(MessageID.CSGetOrders)]
        private void GetOrders(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetOrders ret = Request.New<SCGetOrders>(MessageID.SCGetOrders);
            ret.retCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSSpriteSync)]
        private void SpriteSync(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCSpriteSync ret = Request.New<SCSpriteSync>(MessageID.SCSpriteSync);
            foreach (Ghost ghost in request.Account.Ghosts.Values)
            {
                Refresh(ghost);
                ret.AddSpriteInfo(GhostMessage(ghost));
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }
    }
}
