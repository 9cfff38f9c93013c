/*
 * Runs a two-tab store, built from lists held in DorteviaResultInfo: a diamond tab of packs to buy
 * and a magic tab that converts diamonds. OpenStore requests the shop list only while the LoadShop
 * flag is false, builds both tabs and wires the tab toggles; later opens only replay the slide-in
 * animation. The shared count field drives Animation, which calls itself again through iTween's
 * onstart callback so rows slide in one after another. Purchases go through HttpControl and the
 * WeChat client, and order queries refresh the balances shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UIFrame;
using LitJson;
using UnityEngine.SceneManagement;

public class UI_Shop : MonoBehaviour
{
    public Sprite firstPay;
    public Sprite[] diamondSprites;
    public Sprite[] magicSprites;
    public GameObject moneyPerfab;
    public GameObject firstPerfab;
    public GameObject magicPerfab;
    public Transform diamondParent;
    public Transform magicParent;

    public Text playerWealth;
    public Text playerDiamond;

    public Toggle diamond;
    public Toggle magic;

    public GameObject diamondPanel;
    public GameObject magicPanel;


    int i = 0;
    List<GameObject> diamondObjs = new List<GameObject>();
    /// <summary>
    /// Position of the first-charge pack in diamondList; that pack's buy handler reads this field
    /// when clicked, not when it is built.
    /// </summary>
    int index = 0;
    /// <summary>
    /// One hashtable is refilled for every tween step of the slide-in chain.
    /// </summary>
    private Hashtable args = new Hashtable();
    /// <summary>
    /// Index of the next row to slide in; reset to 0 before each run.
    /// </summary>
    int count;

    List<GameObject> magicObjs = new List<GameObject>();


    #region 商品列表初始化
    public void OpenStore()
    {
        RefreshMoney();
        count = 0;
        // LoadShop is set true only at the end of OpenDiamondShop, and the failure callback keeps
        // it false, so a failed request lets the next OpenStore try again.
        if (!DorteviaResultInfo.Instance().LoadShop)
        {
            Init();

            // Fresh empty lists are set before ShopList, whose success callback then builds the
            // tabs from whatever these lists hold.
            DorteviaResultInfo.Instance().diamondList = new List<Balances>();
            DorteviaResultInfo.Instance().magicList = new List<Balances>();

            HttpControl.Instance.ShopList(() =>
            {
                Debug.Log("开启商店");
                OpenDiamondShop();
                OpenMagicShop();
                diamond.isOn = true;
                magic.isOn = false;
                // Setting isOn to a value it already has fires no change event, so the listener is
                // invoked directly to show the panel and start the animation.
                diamond.onValueChanged.Invoke(diamond.isOn);

            }, () =>
            {
                DorteviaResultInfo.Instance().LoadShop = false;
                Debug.Log("失败");
            });
        }
        else
        {
            // Each list is first snapped off-screen (isOn false), then the list of whichever tab
            // is on starts sliding in.
            Animation(new shopAnimation(diamondObjs, false));
            Animation(new shopAnimation(magicObjs, false));

            Animation(new shopAnimation(diamondObjs, diamond.isOn));
            Animation(new shopAnimation(magicObjs, magic.isOn));
        }
    }

    /// <summary>
    /// Type 0 selects the diamond tab and 1 the magic tab; other values change nothing. Once Init
    /// has wired listeners, a change in isOn switches the panel.
    /// </summary>
    public void OpenState(int type)
    {
        switch (type)
        {
            case 0:
                diamond.isOn = true;
                magic.isOn = false;
                break;
            case 1:
                diamond.isOn = false;
                magic.isOn = true;
                break;
            default:
                break;
        }
    }

    public void Init()
    {
        ModifyState();
        // Removing old listeners keeps repeated Init calls from adding duplicate handlers.
        diamond.onValueChanged.RemoveAllListeners();
        magic.onValueChanged.RemoveAllListeners();
        diamond.onValueChanged.AddListener((a) =>
        {
            ModifyState();
            Open(diamond.isOn, diamondPanel);
            // Each tab switch restarts the slide-in from the first row.
            count = 0;
            Animation(new shopAnimation(diamondObjs, diamond.isOn));
        });

        magic.onValueChanged.AddListener((a) =>
        {
            ModifyState();
            Open(magic.isOn, magicPanel);
            count = 0;
            Animation(new shopAnimation(magicObjs, magic.isOn));
        });
    }



    /// <summary>
    /// Shows the ClickState child when open and the normorlState child otherwise, so one of the two
    /// is active at a time.
    /// </summary>
    private void ChangeState(bool open, Transform tran)
    {
        tran.Find("ClickState").gameObject.SetActive(open);
        tran.Find("normorlState").gameObject.SetActive(!open);
    }
    public void ModifyState()
    {
        ChangeState(diamond.isOn, diamond.transform);
        ChangeState(magic.isOn, magic.transform);
    }

    public void Open(bool open, GameObject obj)
    {
        obj.SetActive(open);
    }

    private void RefreshMoney()
    {
        Debug.Log("刷新面板");
        playerWealth.text = DorteviaResultInfo.Instance().playerInfo.wealth.ToString();
        playerDiamond.text = DorteviaResultInfo.Instance().playerInfo.diamond.ToString();
    }


    public void SyncDorteviaMoney()
    {
        // Copies diamond and wealth from ProfileInfo into DorteviaResultInfo; SyncRoomMoney copies
        // them the other way.
        DorteviaResultInfo.Instance().playerInfo.diamond = (int)ProfileInfo.Instance().player.diamond;
        DorteviaResultInfo.Instance().playerInfo.wealth = ProfileInfo.Instance().player.wealth;
    }


    public void SyncRoomMoney()
    {
        ProfileInfo.Instance().player.diamond = DorteviaResultInfo.Instance().playerInfo.diamond;
        ProfileInfo.Instance().player.wealth = DorteviaResultInfo.Instance().playerInfo.wealth;
        // The room UI is refreshed only when HomeManager reports a room; Return then clears the
        // bet choices.
        if (HomeManager.instance.IsRoom())
        {
            RoomManager.Instance().roomUI.SyncUserProperty();
        }
        Return();
    }

    #region 创建钻石列表
    private void OpenDiamondShop()
    {
        count = 0;
        // cloneList is copied before RemoveAt, so the first-charge button still finds its pack at
        // the index it had before the removal.
        List<Balances> cloneList = new List<Balances>();
        cloneList.AddRange(DorteviaResultInfo.Instance().diamondList);
        for (int i = 0; i < DorteviaResultInfo.Instance().diamondList.Count; i++)
        {
            // A pack whose quantity equals config.pay.first becomes a first-charge row with the
            // firstPay image; with several matches, index ends at the last one.
            if (DorteviaResultInfo.Instance().diamondList[i].quantity == DorteviaResultInfo.Instance().config.pay.first)
            {
                this.index = i;
                GameObject firstCharge = Instantiate<GameObject>(moneyPerfab, diamondParent);
                diamondObjs.Add(firstCharge);
                Moneydata firstdata = firstCharge.GetComponent<Moneydata>();
                firstdata.PayforEvent = () =>
                {
                    Debug.Log(cloneList[this.index].name);
                    Payfor(cloneList[this.index]);
                };
                firstdata.SetBanlance(DorteviaResultInfo.Instance().diamondList[this.index]);
                firstdata.SetBanlanceImage(firstPay);
            }
        }
        // The first-charge pack is taken out so the loop below builds only the remaining packs.
        // Example: quantities 6, 30, 68 with pay.first 6 give index 0, a first row of 6, and a
        // list of 30, 68.
        DorteviaResultInfo.Instance().diamondList.RemoveAt(this.index);

        for (int i = 0; i < DorteviaResultInfo.Instance().diamondList.Count; i++)
        {
            GameObject obj = Instantiate<GameObject>(moneyPerfab, diamondParent);
            diamondObjs.Add(obj);
            Moneydata mData = obj.GetComponent<Moneydata>();
            // A for-loop variable is shared by all iterations, so this copy gives each button's
            // closure its own position.
            int index = i;
            mData.PayforEvent = () =>
            {
                // Reads diamondList at click time, after the first-charge entry has been removed.
                Payfor(DorteviaResultInfo.Instance().diamondList[index]);
            };
            mData.SetBanlance(i, DorteviaResultInfo.Instance().diamondList,0);
            mData.SetBanlanceImage(i, diamondSprites);
        }
        DorteviaResultInfo.Instance().LoadShop = true;
    }

    /// <summary>
    /// Moves the row at count into place and names itself as the onstart callback with the same
    /// shopAnimation, so each tween's start launches the next row; the chain stops once count
    /// reaches the row count. Example: with a 0.1 s delay, rows start at about 0.1, 0.2 and 0.3 s.
    /// </summary>
    void Animation(shopAnimation ani)
    {
        if (count >= ani.objs.Count)
        {
            return;
        }
        if (ani.isOn)
        {
            args["time"] = 0.5f;
            args["delay"] = 0.1f;
            args["islocal"] = true;
            // The first child returns to its local origin; the off branch parks it at x -1080.
            args["position"] = Vector3.zero;
            args["easeType"] = iTween.EaseType.easeOutBack;
            args["onstart"] = "Animation";
            args["onstartparams"] = ani;
            args["onstarttarget"] = gameObject;

            iTween.MoveTo(ani.objs[count].transform.GetChild(0).gameObject, args);
            count++;
        }
        else
        {
            for (int i = 0; i < ani.objs.Count; i++)
            {
                // Places every row's child off-screen at once and leaves count unchanged.
                ani.objs[i].transform.GetChild(0).localPosition = new Vector3(-1080, 0, 0);
            }
        }
    }

    #endregion

    #region 创建魔法列表

    private void OpenMagicShop()
    {
        count = 0;
        // The first magic row is fixed and asks to convert the whole diamond balance; the rows
        // after it come from magicList.
        GameObject firstObj = Instantiate<GameObject>(firstPerfab, magicParent);
        firstObj.GetComponent<Moneydata>().PayforEvent = () =>
        {
            Convert();
        };
        firstObj.GetComponent<Moneydata>().SetFirstMagic();
        magicObjs.Add(firstObj);
        for (int i = 0; i < DorteviaResultInfo.Instance().magicList.Count; i++)
        {
            GameObject obj = Instantiate<GameObject>(magicPerfab, magicParent);
            obj.GetComponent<Moneydata>().PayforEvent = () =>
            {
                // obj is declared inside the loop, so each closure sends the cost stored on its
                // own row.
                ConcertDiamonds(obj.GetComponent<Moneydata>().balances.cost);
            };
            obj.GetComponent<Moneydata>().SetBanlance(i, DorteviaResultInfo.Instance().magicList,1);
            obj.GetComponent<Moneydata>().SetBanlanceImage(i, magicSprites);
            magicObjs.Add(obj);
        }
    }

    #endregion

    #region 确认转换钻石

    public void Convert()
    {
        // ConvertAllDiamonds runs only from the hint's confirm button; cancel has no callback.
        RoomTip.Instance.ShowHint("确定要把当前账户所有钻石转换为魔法石吗?", "确定", "取消", ConvertAllDiamonds, null, true);
    }
    
    public void ConvertAllDiamonds()
    {
        JsonData data = new JsonData();
        // Uses the diamond count held in DorteviaResultInfo at the moment the user confirms.
        data["quantity"] = (int)DorteviaResultInfo.Instance().playerInfo.diamond;
        HttpControl.Instance.RechargeTransform(data, RefreshMoney,()=> {  });
    }
    
    /// <summary>
    /// Sends the given quantity through the same conversion request as the convert-all path,
    /// refreshing balances on success; the failure callback does nothing.
    /// </summary>
    public void ConcertDiamonds(int quantity)
    {
        JsonData data = new JsonData();
        data["quantity"] = quantity;
        HttpControl.Instance.RechargeTransform(data, RefreshMoney,()=> { });
    }
    #endregion
    #endregion

    #region 充值
    public void Payfor(Balances info)
    {
        Debug.Log("开始支付");
        int quantity = info.quantity;
        Debug.Log("info.quantity;" + info.quantity);
        LoadingUtilty.ShowLoading();
        JsonData data = new JsonData();
        // The request carries PayType and the pack quantity. Without a valid WeChat client it is
        // never sent, and IsHaveWeChat closes the loading indicator.
        data["pay_type"] = DorteviaResultInfo.Instance().PayType;
        data["quantity"] = quantity;   

        if (IsHaveWeChat())
        {
            HttpControl.Instance.Payfor(data, () =>
            {
                LoadingUtilty.CloseLoading();
                // WxPayForAS passes prepayid, noncestr, timestamp and sign from payPams to the
                // WeChat client.
                WxPayForAS();
            },()=> { LoadingUtilty.CloseLoading(); });
        }
    }

    /// <summary>
    /// 检查微信支付
    /// </summary>
    /// <returns></returns>
    bool IsHaveWeChat()
    {
        // Shows a toast and closes the loading indicator itself, so callers only need the returned
        // flag.
        if (!HttpControl.Instance.shareSDK.IsClientValid(cn.sharesdk.unity3d.PlatformType.WeChat))
        {
            TipUtilty.ShowToast("未安装微信");
            LoadingUtilty.CloseLoading();
            return false;
        }
        return true;
    }


    /// <summary>
    /// 微信支付
    /// </summary>
    void WxPayForAS()
    {
        Tool.Wxpayfor(DorteviaResultInfo.Instance().payPams.prepayid,
            DorteviaResultInfo.Instance().payPams.noncestr, DorteviaResultInfo.Instance().payPams.timestamp, DorteviaResultInfo.Instance().payPams.sign);
    }


    /// <summary>
    /// IOs内购
    /// </summary>
    void IosPay()
    {
        if (currIOSPayString != string.Empty)
        {
            SDK2UnityManager.IOSPay(currIOSPayString);
        }
    }


    void ShowTip()
    {
        if(HomeManager.instance.IsRoom())
        {
            Convert();
        }
    }

    string currIOSPayString = string.Empty;


    /// <summary>
    /// Queries the order in payPams.order_id; on success balances are refreshed and, inside a room,
    /// the convert-all prompt is shown.
    /// </summary>
    public void WXPayCallBack()
    {
        Debug.Log(" 充值回调方法，供AS调用");
        Debug.Log(DorteviaResultInfo.Instance().payPams.order_id);
        JsonData data = new JsonData();
        data["order_id"] = DorteviaResultInfo.Instance().payPams.order_id;
        HttpControl.Instance.OrderQuery(data, () =>
        {
            RefreshMoney();
            ShowTip();
        }, () => { });
    }

    public void WXPayCallBack_ios(string order)
    {
        Debug.Log(" 充值回调方法，ios");
    }
    /************************ios微信***************************/
    string currIosWXPayString = string.Empty;

    void IosWXPay()
    {
        // Joins prepayid, noncestr, timestamp and sign into one comma-separated string for the iOS
        // bridge.
        currIosWXPayString = DorteviaResultInfo.Instance().payPams.prepayid + "," + DorteviaResultInfo.Instance().payPams.noncestr + "," + DorteviaResultInfo.Instance().payPams.timestamp + "," + DorteviaResultInfo.Instance().payPams.sign;
        if (currIosWXPayString != string.Empty)
        {
            LoadingUtilty.ShowLoading();
            SDK2UnityManager.IOSPay_wx(currIosWXPayString);
            // The loading indicator is closed by a 3 second timer, not by a payment result.
            Invoke("CloseLoading", 3);
        }
    }

    void CloseLoading()
    {
        LoadingUtilty.CloseLoading();
    }
    public void PayWXCallBack_ios()
    {
        JsonData data = new JsonData();
        data["order_id"] = DorteviaResultInfo.Instance().payPams.order_id;
        HttpControl.Instance.OrderQuery(data, () =>
        {
            RefreshMoney();
            ShowTip();
        }, () => { });
    }

    #endregion  

    public void Return()
    {
        // Bet choices are cleared only while both the room manager and the bet UI are active: four
        // slots in watch mode, six in join mode.
        if (HomeManager.instance.managerconnect.roomManager.gameObject.activeSelf && RoomManager.Instance().betUI.gameObject.activeSelf)
        {
            if (RoomManager.Instance().betUI.watch_BetUI.activeSelf)
            {
                for (int i = 0; i < 4; i++)
                {
                    RoomManager.Instance().betUI.SetBetChoose(i, false, true);
                }
            }
            else if (RoomManager.Instance().betUI.join_BetUI.activeSelf)
            {
                for (int i = 0; i < 6; i++)
                {
                    RoomManager.Instance().betUI.SetBetChoose(i, false, true);
                }
            }
        }
    }
}
