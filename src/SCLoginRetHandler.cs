/*
 * Dispatches the login reply by its LoginError code. An app upgrade offers to open the store and
 * quit, and a resource upgrade starts the welcome window's update with the server's appVersion.
 * Success stores player info and finishes login, and the remaining codes redirect to the
 * invitation window, flag the login form or show the error. After any branch, the result code is
 * reported to the SDK as JSON under _LoginIdentified.
 */
using UModule.Net;
using com.elvitix.mo.message;
using UnityEngine;

public class SCLoginRetHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCLoginRet;
	}

	public void Handle(Packet pkt)
	{
		SCLoginRet msg = pkt.msg as SCLoginRet;

        switch ((SDKDefines.LoginError)msg.result)
		{
            case SDKDefines.LoginError.app_require_upgrade:
			{
                // onUpdateApp runs with the answer given to this message.
                MsgCenter.ShowMessage(msg.result, onUpdateApp);
			}
			break;
            case SDKDefines.LoginError.res_require_upgrade:
			{
				var window = WindowManager.instance.findWindow("WelcomeWindow") as WelcomeWindow;
				window.startUpdate(msg.appVersion);
			}
			break;
			default:
                // The inner switch reads the same code again; only codes other than the two
                // upgrade cases reach it.
                switch((SDKDefines.LoginError)msg.result)
			    {
                    case SDKDefines.LoginError.success:
					{
						// playerRanges is cleared before adding, so it holds exactly this reply's
						// ranges.
						PlayerManager.GetInstance().playerRanges.Clear();
                        PlayerManager.GetInstance().playerRanges.AddRange(msg.playerRanges);
				
						PlayerManager.GetInstance().supportEmail = msg.supportEmail;
						PlayerManager.GetInstance().textCode = msg.textCode;
						PlayerManager.GetInstance().Account = msg.userId;
						// 登录成功后，剩下的就是等自己想要得到的协议返回了.
						DoLoginOK();
					}

					break;
                    case SDKDefines.LoginError.accont_inactive:
					{
						WindowActor.instance.CloseWindowTotally("LoginWindow");
                            WindowActor.instance.RedirectToWindow("InvitationWindow");
					}
					break;
                    case SDKDefines.LoginError.account_null:
					{
						//用户名不存在
						LoginWindow loginWindow = WindowManager.instance.findWindow("LoginWindow") as LoginWindow;
						if (loginWindow)
						{
							loginWindow.showError();
						}
					}
					break;
				default:
					{
                        // The server's info text is declared as the "msg" UI parameter before the
                        // message is shown.
                        UIParamsPool.instance.Declare("msg", msg.info);
						MsgCenter.ShowMessage(msg.result);

						// Login is unlocked for every other error code except 5022, which leaves
						// it locked.
						if (msg.result != 5022)
						{
							SDKManager._unlockLogin();
						}
					}
					break;
				}
			break;
		}

		SDKManager.SendMsg("_LoginIdentified", Strings.KV2Json(false, new object[]{"code", msg.result}));
	}

	/// <summary>
	/// Finishes a successful login: saves and closes the login form if it is open, picks the
	/// support mail, closes the login and invitation windows, and starts the welcome window's
	/// update with version 0.0.0.0.
	/// </summary>
	private void DoLoginOK()
	{
		LoginWindow window = WindowManager.instance.findWindow("LoginWindow") as LoginWindow;
		
		if (window)
		{
			window.saveAccount();
			window.closeWindow();
		}

		// The platform contact mail takes priority, and an empty or null one falls back to
		// GGameLogic.supportEmail. Either way this overwrites the supportEmail just copied from
		// the reply.
		var mail = SDKManager.accountInfo.platformContactMail;
		if (string.IsNullOrEmpty(mail))
		{
			mail = GGameLogic.supportEmail;
		}
		//来自平台的邮箱
		PlayerManager.GetInstance().supportEmail = mail;
		WindowActor.instance.CloseWindowTotally("LoginWindow");
		WindowActor.instance.CloseWindowTotally("InvitationWindow");

		WelcomeWindow welcome = WindowManager.instance.findWindow("WelcomeWindow") as WelcomeWindow;
		welcome.startUpdate("0.0.0.0");
	}



	/// <summary>
	/// Returns true for any answer; only answer 3 goes on to open the store and quit.
	/// </summary>
	private bool onUpdateApp(int result)
	{
		if (result == 3)
		{
			doUpdateApp();
		}
		return true;
	}
	private void doUpdateApp()
	{
		SDKManager._doShowAppStore("market");
		Application.Quit();
	}
}
