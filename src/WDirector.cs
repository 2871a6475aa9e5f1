/// <summary>
/// Gates the redirect to FestivalActiveWindow. A player whose gangID is 0 gets message 378 and a
/// false result; otherwise activity info is requested and the redirect happens only when the
/// callback's code is 0.
/// </summary>
class WDirector : WindowActor.IWindowRedirect {
  public WDirector () {}

  public bool RedirectToWindow (string n, WindowActor.JumpType jump) {
    if (ElviTix.Sociaty.SociatyManager.SINGLETON.myself.gangID == 0) {
      MsgCenter.ShowMessage(378);
      return false;
    }

    var man = OperateActivityManager.instance.FindActivity(1140850736) as FestivalActiveManager;
    man.SendGetActivityInfo (onGetActiveInfo);
    return true;
  }

  void onGetActiveInfo(int code, object arg) {
    if (code == 0) {
      WindowActor.instance.RedirectBy (this, "FestivalActiveWindow");
    }
  }
}
