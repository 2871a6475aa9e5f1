/*
 * Login screen offering quick login, login with stored accounts, channel-plus-user "other" login
 * and registration, switching views by turning GameObjects on and off. Two local records back it.
 * "loginlist" is a comma-joined list of channel,user pairs that feeds the "userlist" popup.
 * "loginAccount" is a '|'-joined list of account|password pairs, newest first, and
 * "loginAccountLast" holds the last used account; both feed the account popup and the account
 * grid. The login handlers check their input, then call GGameLogic.login.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class LoginWindow : WindowActor
{
    /// <summary>
    /// Entry in the popup and the grid that opens the other-login view; its leading color tag is
    /// part of the text used in comparisons.
    /// </summary>
    private const string OTHER_ACCOUNT = "[53f857]其他账号";

    public UILabel deviceIdLb;
    public ButtonAgent quickLoginBtn;
    public ButtonAgent loginViewBtn;
    public ButtonAgent regViewBtn;
    public ButtonAgent loginBtn;
    public ButtonAgent switchLoginBtn;
    public ButtonAgent accountRegBtn;
    public UIPopupList accountList;
    public UIInput channelInput;
    public UIInput userNameInput;
    public ButtonAgent otherLoginBtn;
    public UIInput regAccountInput;
    public UIInput regPasswordInput;
    public UIInput regConfirmInput;
    public ButtonAgent regBtn;
    public ButtonAgent regBackBtn;
    public ButtonAgent errorYesBtn;
    public ButtonAgent errorNoBtn;
    public ButtonAgent backBtn;
    public GameObject accountLoginView;
    public GameObject regView;
    public GameObject quickLoginView;
    public GameObject errorView;
    public GameObject otherLoginView;
    public GameObject accountListView;
    public ButtonAgent accountListRetBtn;
    public ButtonAgent changeAccountBtn;
    public GridSupport accountGrid;
    public UILabel curAccountLb;

    private string account;
    private string password;
    private string loginType;
    private bool isQuick = true;
    /// <summary>
    /// Flat list of alternating values: even indices are channels, odd indices are the users that
    /// follow them.
    /// </summary>
    private List<string> userList = new List<string>();

    private void SaveUser(string channel, string user)
    {
        // Commas and slashes are refused because they separate entries in the record and channel
        // from user in the popup text.
        if (string.IsNullOrEmpty(channel) || string.IsNullOrEmpty(user) || channel.Contains(",") || user.Contains(",") || channel.Contains("/") || user.Contains("/"))
        {
            return;
        }
        // A match at index > 0 removes the pair at index - 1 and index: with [c1,u1,c2,u2] and
        // user u2 at index 3, index 2 is removed twice, leaving [c1,u1].
        int index = userList.IndexOf(user);
        if (index > 0)
        {
            userList.RemoveAt(index - 1);
            userList.RemoveAt(index - 1);
        }
        // Inserting the user first and then the channel at 0 puts the pair at the front in
        // channel, user order.
        userList.Insert(0, user);
        userList.Insert(0, channel);
        // Keeps at most 14 entries (seven pairs), dropping whole pairs from the oldest end.
        while (userList.Count > 14)
        {
            userList.RemoveAt(userList.Count - 1);
            userList.RemoveAt(userList.Count - 1);
        }
        // Joins the entries with commas, for example "c1,u1,c2,u2".
        string record = string.Empty;
        for (int i = 0; i < userList.Count; i++)
        {
            if (i > 0)
            {
                record += ",";
            }
            record += userList[i];
        }
        RecordManager.Instance.localRecord.SetString("loginlist", record);
        RecordManager.Instance.localRecord.Save();
    }

    public override string windowName
    {
        get { return "LoginWindow"; }
    }

    protected override void OnRecievedMsg(string msg)
    {
        // Any received message switches to account mode and takes the login type from its "type"
        // field, if it parses as a JSON object.
        isQuick = false;
        JObject json = JsonConvert.DeserializeObject(msg) as JObject;
        if (json != null)
        {
            loginType = json.Value<string>("type");
        }
    }

    protected override void Start()
    {
        base.Start();
        GGameLogic.state = GGameLogic.GameState.Login;
        deviceIdLb.text = SystemInfo.deviceUniqueIdentifier;
        UIEventListener.Get(switchLoginBtn.gameObject).onClick = doLoginView;
        UIEventListener.Get(loginViewBtn.gameObject).onClick = doLoginView;
        UIEventListener.Get(loginBtn.gameObject).onClick = doLogin;
        UIEventListener.Get(otherLoginBtn.gameObject).onClick = doOtherLogin;
        UIEventListener.Get(quickLoginBtn.gameObject).onClick = doQuickLogin;
        UIEventListener.Get(regViewBtn.gameObject).onClick = doRegView;
        UIEventListener.Get(accountRegBtn.gameObject).onClick = doRegView;
        UIEventListener.Get(errorYesBtn.gameObject).onClick = onErrorYes;
        UIEventListener.Get(errorNoBtn.gameObject).onClick = onErrorNo;
        UIEventListener.Get(regBtn.gameObject).onClick = doReg;
        UIEventListener.Get(regBackBtn.gameObject).onClick = onRegBack;
        UIEventListener.Get(backBtn.gameObject).onClick = AccountLogin_Back_Click;
        UIEventListener.Get(channelInput.gameObject).onDoubleClick = ChannelDoubleClick;
        UIEventListener.Get(userNameInput.gameObject).onDoubleClick = UserNameDoubleClick;
        EventDelegate.Add(accountList.onChange, onAccountChange);
        changeAccountBtn.onClick = ChangeAccount_Click;
        accountListRetBtn.onClick = AccountListRet_Click;
        initLoginAccountItem();
        string record = RecordManager.Instance.localRecord.GetString("loginlist", string.Empty);
        if (!string.IsNullOrEmpty(record))
        {
            string[] items = record.Split(',');
            userList.AddRange(items);
        }
        // Prefills the inputs from the most recent pair.
        if (userList.Count > 1)
        {
            channelInput.value = userList[0];
            userNameInput.value = userList[1];
        }
        GameObject userListObj = GameObject.Find("userlist");
        if (userListObj)
        {
            UIPopupList popup = userListObj.GetComponent<UIPopupList>();
            popup.items.Clear();
            // Each popup entry reads "channel/user"; the step of 2 with i + 1 requires the list to
            // hold whole pairs.
            for (int i = 0; i < userList.Count; i += 2)
            {
                popup.items.Add(userList[i] + "/" + userList[i + 1]);
            }
        }
    }

    public void OnChannelChanged()
    {
        GameObject channelListObj = GameObject.Find("channellist");
        if (channelListObj)
        {
            UIPopupList popup = channelListObj.GetComponent<UIPopupList>();
            channelInput.value = popup.value;
        }
    }

    public void OnUserNameChanged()
    {
        GameObject userListObj = GameObject.Find("userlist");
        if (userListObj)
        {
            UIPopupList popup = userListObj.GetComponent<UIPopupList>();
            string value = popup.value;
            // Splits at the first '/'; a value with no slash, or one that starts with a slash,
            // leaves the inputs unchanged.
            int index = value.IndexOf('/');
            if (index > 0)
            {
                channelInput.value = value.Substring(0, index);
                userNameInput.value = value.Substring(index + 1);
            }
        }
    }

    private void UserNameDoubleClick(GameObject go)
    {
        GameObject userListObj = GameObject.Find("userlist");
        if (userListObj)
        {
            UIPopupList popup = userListObj.GetComponent<UIPopupList>();
            // Opens the popup by selecting it and sending OnClick, and only when it has entries.
            if (popup.items.Count > 0)
            {
                UICamera.selectedObject = userListObj;
                userListObj.SendMessage("OnClick");
            }
        }
    }

    private void ChannelDoubleClick(GameObject go)
    {
        GameObject channelListObj = GameObject.Find("channellist");
        if (channelListObj)
        {
            UICamera.selectedObject = channelListObj;
            channelListObj.SendMessage("OnClick");
        }
    }

    private bool passwordVerify(string pwd)
    {
        return true;
    }

    private bool accountVerify(string acc)
    {
        return !string.IsNullOrEmpty(acc);
    }

    private void AccountLogin_Back_Click(GameObject go)
    {
        WindowActor.Instance.JumpToWindow(null, WindowActor.JumpType.forback, null, null);
    }

    /// <summary>
    /// Takes the account from the current-account label and its password from the stored pairs.
    /// </summary>
    private void doLogin(GameObject go)
    {
        account = curAccountLb.text;
        password = getLoginPasswordFromRecord(account);
        if (!accountVerify(account) || !passwordVerify(password))
        {
            return;
        }
        // Login by account sets the quickLogin flag to false; doQuickLogin sets it to true.
        RecordManager.Instance.localRecord.SetBoolean("quickLogin", false);
        GGameLogic.login(account, password);
    }

    private void doOtherLogin(GameObject go)
    {
        account = channelInput.value;
        password = userNameInput.value;
        // Applies the same separator rules as SaveUser before logging in.
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || account.Contains(",") || password.Contains(",") || account.Contains("/") || password.Contains("/"))
        {
            return;
        }
        // The three listed channels log in as "channel/user". Any other channel logs in as
        // "channel/channel|user": channel "abc" with user "u1" gives "abc/abc|u1". In both cases
        // the user value is passed as the password.
        if (account == "appstore" || account == "weltevel" || account == "telsalia")
        {
            GGameLogic.login(account + "/" + password, password);
        }
        else
        {
            GGameLogic.login(account + "/" + account + "|" + password, password);
        }
        SaveUser(account, password);
    }

    private void doQuickLogin(GameObject go)
    {
        RecordManager.Instance.localRecord.SetBoolean("quickLogin", true);
        GGameLogic.quikLogin();
    }

    private void doReg(GameObject go)
    {
        account = regAccountInput.value;
        password = regPasswordInput.value;
        string confirm = regConfirmInput.value;
        if (!accountVerify(account) || !passwordVerify(password))
        {
            return;
        }
        // A confirmation that does not match shows message 1004, and nothing is sent.
        if (!password.Equals(confirm))
        {
            MsgCenter.ShowMessage(1004);
            return;
        }
        GGameLogic.reg(account, password);
    }

    /// <summary>
    /// Toggles between the quick and account views; switching back to quick starts a quick login at
    /// once.
    /// </summary>
    private void doLoginView(GameObject go)
    {
        if (isQuick)
        {
            quickLoginView.SetActive(false);
            accountLoginView.SetActive(true);
        }
        else
        {
            accountLoginView.SetActive(false);
            quickLoginView.SetActive(true);
        }
        isQuick = !isQuick;
        if (isQuick)
        {
            doQuickLogin(null);
        }
    }

    private void doRegView(GameObject go)
    {
        quickLoginView.SetActive(false);
        accountLoginView.SetActive(false);
        regView.SetActive(true);
    }

    /// <summary>
    /// Returns to whichever view the current mode uses.
    /// </summary>
    private void onRegBack(GameObject go)
    {
        if (isQuick)
        {
            regView.SetActive(false);
            quickLoginView.SetActive(true);
        }
        else
        {
            regView.SetActive(false);
            accountLoginView.SetActive(true);
        }
    }

    private void onAccountChange()
    {
        // Choosing the other-account entry in account mode opens the channel/user view.
        if (!isQuick && accountList.value == OTHER_ACCOUNT)
        {
            accountLoginView.SetActive(false);
            otherLoginView.SetActive(true);
        }
    }

    public void showError()
    {
        quickLoginView.SetActive(false);
        errorView.SetActive(true);
    }

    private void onErrorYes(GameObject go)
    {
        accountListView.SetActive(false);
        accountLoginView.SetActive(false);
        errorView.SetActive(false);
        otherLoginView.SetActive(false);
        regView.SetActive(true);
    }

    private void onErrorNo(GameObject go)
    {
        errorView.SetActive(false);
    }

    /// <summary>
    /// In the stored record "acc|pwd|acc|pwd", even indices are accounts. The popup gets the
    /// accounts plus OTHER_ACCOUNT at the end. The grid gets item "A" for OTHER_ACCOUNT, then one
    /// item per account named from its index, so two accounts give "B_1" and "B_3".
    /// </summary>
    private void initLoginAccountItem()
    {
        accountList.items.Clear();
        string record = RecordManager.Instance.localRecord.GetString("loginAccount", string.Empty);
        string last = RecordManager.Instance.localRecord.GetString("loginAccountLast", string.Empty);
        string[] items = record.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < items.Length; i += 2)
        {
            accountList.items.Add(items[i]);
        }
        accountList.items.Add(OTHER_ACCOUNT);
        // The last used account is preselected and shown as the current account.
        accountList.value = last;
        curAccountLb.text = last;
        accountGrid.DisableAllGridItem();
        GridItem item = accountGrid.AddItem("A");
        item.GetComponent<UILabel>().text = OTHER_ACCOUNT;
        for (int i = 0; i < items.Length; i += 2)
        {
            item = accountGrid.AddItem("B_" + (i + 1).ToString());
            item.GetComponent<UILabel>().text = items[i];
        }
        accountGrid.Reposition(false, new GridSupport.DefaultCompare(), true, false);
        accountGrid.onItemClick = OnMyAccount_Click;
    }

    /// <summary>
    /// Stores the pair only when both the account and the password are non-empty.
    /// </summary>
    public void saveAccount()
    {
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
        {
            return;
        }
        addLoginAccountToRecord(account, password);
    }

    /// <summary>
    /// Rebuilds the record with the new pair first, followed by the old pairs for other accounts.
    /// Record "a|1|b|2" with b and 3 becomes "b|3|a|1". The bound Length - 1 ignores a trailing
    /// item that has no partner.
    /// </summary>
    private void addLoginAccountToRecord(string acc, string pwd)
    {
        if (string.IsNullOrEmpty(acc))
        {
            return;
        }
        string record = RecordManager.Instance.localRecord.GetString("loginAccount", string.Empty);
        string result = acc + "|" + pwd;
        if (!string.IsNullOrEmpty(record))
        {
            string[] items = record.Split('|');
            for (int i = 0; i < items.Length - 1; i += 2)
            {
                if (items[i] == acc)
                {
                    continue;
                }
                result = result + "|" + items[i] + "|" + items[i + 1];
            }
        }
        RecordManager.Instance.localRecord.SetString("loginAccount", result);
        RecordManager.Instance.localRecord.SetString("loginAccountLast", acc);
    }

    /// <summary>
    /// Returns the value after the first matching account, or null when no account matches.
    /// </summary>
    private string getLoginPasswordFromRecord(string acc)
    {
        string record = RecordManager.Instance.localRecord.GetString("loginAccount", string.Empty);
        string[] items = record.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < items.Length; i += 2)
        {
            if (items[i].Equals(acc))
            {
                return items[i + 1];
            }
        }
        return null;
    }

    private void ChangeAccount_Click(GameObject go)
    {
        accountLoginView.SetActive(false);
        accountListView.SetActive(true);
    }

    private void AccountListRet_Click(GameObject go)
    {
        accountLoginView.SetActive(true);
        accountListView.SetActive(false);
    }

    /// <summary>
    /// A grid click on OTHER_ACCOUNT in account mode opens the other-login view; any other click
    /// logs in with the clicked account, as doLogin does.
    /// </summary>
    private void OnMyAccount_Click(GameObject go)
    {
        UILabel label = accountGrid.GetSelectedComponent<UILabel>();
        if (label.text == OTHER_ACCOUNT && !isQuick)
        {
            accountListView.SetActive(false);
            otherLoginView.SetActive(true);
        }
        else
        {
            account = label.text;
            password = getLoginPasswordFromRecord(account);
            if (!accountVerify(account) || !passwordVerify(password))
            {
                return;
            }
            RecordManager.Instance.localRecord.SetBoolean("quickLogin", false);
            GGameLogic.login(account, password);
        }
    }
}
