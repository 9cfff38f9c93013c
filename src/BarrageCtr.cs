/*
 * Shows the room's barrage and chat. Server messages wait in barrageList, and FixedUpdate passes
 * one per step to updateBarrage, which parses it into a BarrageNotice and routes it by type. Heart
 * gifts queue in heartNoticeList, and Update plays them one at a time through the HeartGiftMove
 * coroutine. Room entries, gifts and slot wins each drive their own banner, and most types also
 * add a line under ChatContent. Scrolling TextItems are pooled in textItemList: movingNum counts
 * those in flight, and AddNotice parks extras in barrageNoticeList until AddOverItem frees a slot.
 * Start must run first, since it builds the lists and the slot tween table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pomelo.DotNetClient;
using LitJson;
using System.Text;
using UnityEngine.UI;

public class BarrageCtr : MonoBehaviour
{
    public TextItem item;

    /// <summary>
    /// Cap on scrolling items in flight, checked only by AddNotice; callers that use CreateItem
    /// directly still add their item to movingNum.
    /// </summary>
    int movingMaxNum = 20;

    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static BarrageCtr instance;

    public Transform parent;

    public InputField inputField;

    /// <summary>
    /// Pool of scrolling TextItems. An item is taken out of the list while it is reused and comes
    /// back through AddOverItem, while a new instance is listed as soon as it is created.
    /// </summary>
    List<TextItem> textItemList;

    /// <summary>
    /// Speed value passed to TextItem.SetText with every scrolling item.
    /// </summary>
    float speed = -200;

    /// <summary>
    /// Scrolling notices waiting for a free slot; AddOverItem starts them oldest first.
    /// </summary>
    public List<BarrageNotice> barrageNoticeList = null;

    //爱心弹幕实体列表.
    public List<BarrageNotice> heartNoticeList = null;
    /// <summary>
    /// Raw server messages. FixedUpdate takes at most one per fixed step, so a burst is spread over
    /// several steps.
    /// </summary>
    private Queue<Message> barrageList = new Queue<Message>();
    /// <summary>
    /// Count of scrolling items started by CreateItem and not yet reported finished through
    /// AddOverItem.
    /// </summary>
    int movingNum = 0;

    //进入房间提示赛车
    public GameObject LowHeartTip;
    public GameObject[] LowCarHighEff;
    public GameObject LowHeartCarEff;

    //进入房间提示轮船
    public GameObject LowShipHighEff;
    public GameObject LowHeartShipEff;

     //进入房间提示飞机
    public GameObject[] LowAirplaneHighEff;
    public GameObject LowHeartAirplaneEff;

    //进入房间提示动画坐标信息
    public Transform[] slotMovePos;
    /// <summary>
    /// Slot index passed to SetVipInit; CreateItem cycles it 0, 1, 2, 3, 0.
    /// </summary>
    private int currIndex=0;

    //聊天区域
    public GameObject ChatContent;
    /// <summary>
    /// Smallest top offset of the chat content; setMax and ResetPositionY fall back to it.
    /// </summary>
    float Y0 = 500;

    /// <summary>
    /// Chat line objects, oldest first; AddNormalChat trims this list to MaxCount.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();
    int MaxCount = 30;

    //爱心飘心背景UI
    public TextItem textHeartItem;

    //人民币赠送礼物飘心背景UI. 
    public TextItem textGiftItem;

    //摇奖背景UI    
    public TextItem slotGiftItem;

    //赠送普飘心的初始化坐标
    Vector3 giftItemV0 = new Vector3(20, 370, 0);

    //赠送普飘心的终点坐标
    Vector3 giftItemV1 = new Vector3(-123, 370, 0);

    /// <summary>
    /// 是否有爱心飘心正在显示 . 
    /// </summary>
    private bool heartBarrageShowing;

    // ht是摇奖背景UI移入slotMovePos动画的参数. 
    System.Collections.Hashtable ht = new System.Collections.Hashtable();

    //爱心飘心的初始化坐标
    Vector3 heartItemV0 = new Vector3(-60, 900, 0);
    /// <summary>
    /// Heart banner path: it slides from heartItemV0 to this stop, then leaves toward heartItemV2.
    /// </summary>
    Vector3 heartItemV1 = new Vector3(-997, 900, 0);
    Vector3 heartItemV2 = new Vector3(-2072, 900, 0);
    void Start()
    {
        instance = this;
        textItemList = new List<TextItem>();
        barrageNoticeList = new List<BarrageNotice>();
        heartNoticeList = new List<BarrageNotice>();
        movingNum = 0;
        listenBarrage();
        // The slot banner's entry tween is built once here from slotMovePos[1], so slotMovePos
        // needs at least two entries.
        ht.Add("position", slotMovePos[1].localPosition);
        ht.Add("islocal", true);
        ht.Add("time", 0.2f);
        ht.Add("easeType", iTween.EaseType.linear);
    }


    void FixedUpdate()
    {
        if (barrageList.Count > 0)
        {
            Message message = barrageList.Dequeue();
            updateBarrage(message.rawString);
        }
    }
    
    
    public void OnSumbit()
    {
        BarrageNotice bn = new BarrageNotice();
        bn.text = inputField.text;
        // Encoding.Default is the platform's default encoding, so the byte count for the same text
        // can differ between platforms. Anything over 100 bytes is refused.
        int byteNumber = Encoding.Default.GetBytes(bn.text).Length;
        if (bn.text == string.Empty)
        {
            RoomTip.Instance.ShowTip("和大家说点什么吧", 1);
        }
        else if (byteNumber > 100)
        {
            RoomTip.Instance.ShowTip("字数超出限制！", 1);
        }
        else
        {
            // bn.type is never set here, so the enum's default value is sent as the type.
            GameRequest.Instance.barrageSend(bn.text, (int)bn.type);
        }

        // The field is cleared on every path, including rejected text.
        inputField.text = string.Empty;
    }
    
    /// <summary>
    /// Runs the same checks as OnSumbit but takes the text and type from the caller; it still
    /// clears inputField.
    /// </summary>
    public void sendMessage(string message, int type)
    {
        BarrageNotice bn = new BarrageNotice();
        bn.text = message;
        int byteNumber = Encoding.Default.GetBytes(message).Length;
        Debug.Log(byteNumber);
        if (bn.text == string.Empty)
        {
            RoomTip.Instance.ShowTip("和大家说点什么吧", 1);
        }
        else if (byteNumber > 100)
        {
            RoomTip.Instance.ShowTip("字数超出限制！", 1);
        }
        else
        {
            GameRequest.Instance.barrageSend(bn.text, type);
        }

        inputField.text = string.Empty;
    }

    /// <summary>
    /// 飘心弹幕结束时会回调该函数. 
    /// </summary>
    /// <param name="item"></param>
    public void AddOverItem(TextItem item)
    {
        // A new item is already listed from its creation; a reused one left the list when taken.
        if (!textItemList.Contains(item))
        {
            textItemList.Add(item);
        }
        movingNum--;

        // Each finished item frees one slot, so the oldest parked notice starts in its place.
        if (barrageNoticeList.Count > 0)
        {
            CreateItem(barrageNoticeList[0]);
            barrageNoticeList.RemoveAt(0);
        }
    }

    public void AddNotice(BarrageNotice bn)
    {
        // Example: with 20 items in flight, the 21st notice waits in barrageNoticeList.
        if (movingNum < movingMaxNum)
        {
            CreateItem(bn);
        }
        else
        {
            barrageNoticeList.Add(bn);
        }
    }

    public TextItem CreateItem(BarrageNotice bn)
    {
        TextItem textItem = null;
        // Reuses the first inactive pooled item. Removing it inside the foreach works only because
        // the loop breaks right after.
        foreach (TextItem i in textItemList)
        {
            if (!i.gameObject.activeSelf)
            {
                textItem = i;
                textItemList.Remove(i);
                break;
            }
        }

        if (textItem == null)
        {
            // The new clone is listed at once, so the Contains check in AddOverItem keeps it from
            // being listed twice.
            textItem = Instantiate(item);
            textItemList.Add(textItem);
        }
        textItem.SetVipInit( parent, bn.type, bn.nickName, bn.headUrl, currIndex);
        textItem.SetText(bn.nickName + bn.text, this, speed);
        movingNum++;
        // Cycles the slot index through 0 to 3 for the next item.
        if (currIndex < 3)
        {
            currIndex++;
        }
        else
        {
            currIndex = 0;
        }
        return textItem;
    }

    public void DestroyItems()
    {

        // Hides every active scrolling item so CreateItem can reuse it.
        foreach (TextItem i in textItemList)
        {
            if (i.gameObject.activeSelf)
            {
                i.gameObject.SetActive(false);
            }
        }

        ClearChat();

        // Drops pending hearts and resets the flag so Update can start showing new ones.
        heartNoticeList.Clear();
        heartBarrageShowing = false;


        if (textHeartItem.gameObject.activeSelf)
        {
            textHeartItem.gameObject.SetActive(false);
        }

        if (textGiftItem.gameObject.activeSelf)
        {
            textGiftItem.gameObject.SetActive(false);
        }

        if (slotGiftItem.gameObject.activeSelf)
        {
            slotGiftItem.gameObject.SetActive(false);
        }
    }

    public void listenBarrage()
    {
        // Recreates the heart queue and the flag; Start calls this right after building the other
        // lists.
        heartNoticeList = new List<BarrageNotice>();
        heartBarrageShowing = false;
    }

    /// <summary>
    /// 弹幕队列...先进先出...
    /// </summary>
    /// <param name="message"></param>
    public void BarrageQueue(Message message)
    {
        barrageList.Enqueue(message);
    }

    public void updateBarrage(string data)
    {
        BarrageNotice bn = new BarrageNotice();
        try
        {
            // "content" and "type" are always read, "player" is optional, and the gift,
            // broadcaster and slot fields are read per type. A missing key or a bad number throws
            // and jumps to the catch.
            JsonData jd = JsonMapper.ToObject(data);
            bn.text = jd["content"].ToString();
            bn.type = (BarrageType)(int.Parse(jd["type"].ToString()));
            // Without "player", userID stays 0 and nickName and headUrl stay empty strings.
            if (jd.Keys.Contains("player"))
            {
                bn.userID = int.Parse(jd["player"]["id"].ToString());
                bn.headUrl = jd["player"]["headimgurl"].ToString();
                bn.nickName = jd["player"]["username"].ToString();
                bn.level = jd["player"]["level"].ToString();
                bn.lucky_gift_stage = int.Parse((jd["player"]["lucky_stage"]).ToString());
            }
            if(bn.type == BarrageType.NomarlChat)
            {

            }
            else if (bn.type == BarrageType.RMBChat)
            {

            }
            else if (bn.type == BarrageType.NomarlGift)
            {
                bn.giftID = int.Parse((jd["data"]["gift_id"]).ToString());
            }
            else if (bn.type == BarrageType.HeartGift)
            {
                bn.broadcaster = jd["broadcaster"]["name"].ToString();
            }
            else if (bn.type == BarrageType.WinGame)
            {
                bn.broadcaster = jd["broadcaster"]["name"].ToString();
            }
            else if (bn.type == BarrageType.SystemMessage)
            {

            }
            else if (bn.type == BarrageType.GetIntoRoom)
            {

            }
            else if( bn.type == BarrageType.SpecialCard)
            {

            }
            else if(bn.type == BarrageType.Slot)
            {
                // "multiple" is serialized again and parsed as a double array. winMagic keeps the
                // raw content text, which CreateSlotGiftItem later parses as an integer.
                JsonData multipleJD = JsonMapper.ToObject(jd["data"]["multiple"].ToJson());
                bn.winMagic = bn.text;
                bn.multiple = JsonMapper.ToObject<double[]>(multipleJD.ToJson());
                bn.user_slot = int.Parse((jd["data"]["user_slot"]).ToString());
            }
        }
        catch (System.Exception e)
        {
            // After the handler, the notice is still routed below with whatever fields were set
            // before the exception.
            AuthRequest.Instance.errorHandle("updateBarrage", data, e);
        }
        

        // While managerConnect.isShowBarrage is false, parsed notices are dropped rather than
        // kept.
        if (managerConnect.isShowBarrage)
        {
            if (bn.type == BarrageType.HeartGift)
            {
                // Heart gifts are queued, not shown at once: Update starts HeartGiftMove only when
                // no heart banner is showing.
                heartNoticeList.Add(bn);
            }
            else if( bn.type == BarrageType.GetIntoRoom)
            {
                ShowHeartRoleIntoRoom(bn);
            }
            else if (bn.type == BarrageType.WinGame || bn.type == BarrageType.SpecialCard)
            {
                // Goes through CreateItem, not AddNotice, so it skips the movingMaxNum wait but
                // still counts in movingNum.
                CreateItem(bn);
                AddNormalChat(bn);
            }
            else if(bn.type == BarrageType.Slot)
            {
                CreateSlotGiftItem(bn);
            }
            else if (bn.type == BarrageType.NomarlGift)
            {
                CreateGiftItem(bn);
            }
            else
            {
                AddNormalChat(bn);
            }
        }
    }

    //弹幕按钮点击到技能按钮 
    public void MonkeyPointBarrage()
    {
        // Android only: creates a "." scrolling item with no name, moves it to y -850, and counts
        // it in movingNum like any other.
        if(Application.platform ==RuntimePlatform.Android)
        { 
        BarrageNotice bn = new BarrageNotice();
        bn.text = ".";
        bn.headUrl = string.Empty;
        bn.nickName = string.Empty;
        bn.type = BarrageType.NomarlChat;
        TextItem ti = CreateItem(bn);
        ti.transform.localPosition = new Vector3(ti.transform.localPosition.x, -850, 0);
        }
    }






    //添加聊天内容
    public void AddNormalChat(BarrageNotice bn = null)
    {
        // Each chat line is a new instance of the Resources prefab "Prefab/TextItem2". Lines are
        // destroyed, not pooled.
        GameObject itemIns = Instantiate(Resources.Load("Prefab/TextItem2")) as GameObject;
        itemIns.SetActive(true);
        TextItem t = itemIns.GetComponent<TextItem>();

        if (bn != null)
        {
            // Types with no branch below, such as HeartGift, keep bn.text unchanged, so
            // HeartGiftMove formats its text before calling.
            string content = bn.text;
            if (bn.type==BarrageType.SystemMessage)
            {
                content = "<color=#63EBFFFF><size=45>" + bn.nickName +":"+ bn.text + "</size></color>";
            }
            else if (bn.type == BarrageType.WinGame || bn.type == BarrageType.SpecialCard || bn.type == BarrageType.Follow || bn.type == BarrageType.RequestGame)
            {
                content = "<color=#63EBFFFF><size=45>" + bn.nickName + bn.text + "</size></color>";
            }
            else if (bn.type == BarrageType.NomarlChat)
            {
                content = "<color=#63EBFFFF><size=45>" + bn.nickName + "</size></color>" + "<color=#1eddff><size=45>:</size></color>" +"<color=#ffffff><size=45>" + bn.text + "</size></color>";
            }
            else if (bn.type == BarrageType.Slot)
            {
                content = "<color=#63EBFFFF><size=45>" + bn.nickName + bn.text + "</size></color>";
            }
            else if (bn.type == BarrageType.GetIntoRoom)
            {
                content = "<color=#00f6ff><size=45>" + bn.nickName + "</size></color>" + "<color=#ffffff><size=45>进入了直播间</size></color>";
            }
            t.m_LvImage.gameObject.SetActive(true);
            t.m_LuckyLv.text = bn.lucky_gift_stage.ToString();
            // The leading dots use a color whose alpha byte is 00, so they are invisible but still
            // take up width in the line.
            t.currentText.text = "<color=#ffd20000><size=45>....</size></color>" + content;
        }

        // The wrapped text height sets both backgrounds. Example: a preferredHeight of 50 gives a
        // bg 58 high and an item 62 high.
        float textHeight = t.currentText.preferredHeight;

        int byteNumber = Encoding.Default.GetBytes(bn.nickName + bn.text).Length;

        float bgWidth = t.transform.Find("bg").gameObject.GetComponent<RectTransform>().sizeDelta.x;
        t.transform.Find("bg").gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(bgWidth, textHeight + 8);
        itemIns.GetComponent<RectTransform>().sizeDelta = new Vector2(itemIns.GetComponent<RectTransform>().sizeDelta.x, textHeight + 12);
        itemIns.transform.SetParent(ChatContent.transform);
        itemIns.transform.localPosition = new Vector3(0, 0, 0);
        itemIns.transform.localScale = new Vector3(1, 1, 1);
        itemList.Add(itemIns);
        // Example: with 31 lines, count - MaxCount is 1, so only index 0, the oldest, is
        // destroyed. Walking downward keeps the unvisited indices valid after RemoveAt.
        if (itemList.Count > MaxCount)///最多显示条数30条
        {
            int count = itemList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                if (i < count - MaxCount)
                {
                    Destroy(itemList[i]);
                    itemList.RemoveAt(i);
                }
            }
        }
        // Restarting the timer means a burst of lines gets one setMax call, 0.2 s after the last
        // line.
        CancelInvoke("setMax");
        Invoke("setMax", 0.2f);
    }

    void setMax()
    {
        // Content taller than Y0 gets offsetMax.y equal to its own rect height; otherwise it uses
        // Y0 (500). The Vector3 converts to Vector2, dropping z.
        if (ChatContent.GetComponent<RectTransform>().sizeDelta.y > Y0)
        {
            ChatContent.GetComponent<RectTransform>().offsetMax = new Vector3(0, ChatContent.GetComponent<RectTransform>().rect.height);
        }
        else
        {
            ChatContent.GetComponent<RectTransform>().offsetMax = new Vector3(0, Y0);
        }
    }
    /// <summary>
    /// 赠送普通礼物出现的飘心背景提示UI.
    /// </summary>
    /// <param name="bn"></param>
    public void CreateGiftItem(BarrageNotice bn)
    {
        // A new gift cancels the pending hide, so the banner stays up 2.9 s after the latest gift.
        CancelInvoke("textGiftItemMiss");
        string text = "赠送 " + bn.text;
        textGiftItem.currentText.text = text;
        textGiftItem.SetGift(bn.nickName, bn.headUrl, bn.giftID);
        if (!textGiftItem.gameObject.activeSelf)
        {
            textGiftItem.gameObject.SetActive(true);
        }
        textGiftItem.transform.localPosition = giftItemV0;
        // This local table hides the field ht, which belongs to the slot banner.
        System.Collections.Hashtable ht = new System.Collections.Hashtable();
        ht.Add("position", giftItemV1);
        ht.Add("islocal", true);
        ht.Add("time", 0.5f);
        ht.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(textGiftItem.gameObject, ht);
        Invoke("textGiftItemMiss", 2.9f);

        // A separate notice carries the chat sentence; its type stays at the default, so
        // AddNormalChat uses its text as is.
        BarrageNotice b = new BarrageNotice();
        b.nickName = bn.nickName;
        b.headUrl = bn.headUrl;
        b.giftID = bn.giftID;
        b.giftName = bn.text;
        b.text = "赠送主播" + b.giftName + "礼物";
        b.level = bn.level;
        AddNormalChat(b);
    }

    /// <summary>
    /// 摇奖出现的提示UI. 
    /// </summary>
    /// <param name="bn"></param>
    public void CreateSlotGiftItem(BarrageNotice bn)
    {
        // bn.text is rewritten before each AddNormalChat call, which reads it at once, so every
        // line gets its own text. Example: multiple {2, 5} gives three lines, the streak and two
        // wins.
        bn.text = " 连送主播 吻 x" + bn.user_slot;
        AddNormalChat(bn);
        for (int i = 0; i < bn.multiple.Length; i++)
        {
            bn.text = " 获得 " + bn.multiple[i] + " 倍大奖！";
            AddNormalChat(bn);
        }

        // If the banner is showing the local player's own result and this notice is another
        // user's, the banner is kept; the chat lines were already added above.
        if (slotGiftItem.userID == ProfileInfo.Instance().player.id && slotGiftItem.userID != bn.userID && slotGiftItem.gameObject.activeSelf)
        {
            return;
        }
        // An active banner only has its hide cancelled and its content replaced. A hidden one
        // starts at slotMovePos[0] and slides in over 0.2 s.
        if (slotGiftItem.gameObject.activeSelf)
        {
            CancelInvoke("slotGiftItemMiss");
        }
        else
        {
            slotGiftItem.transform.localPosition = slotMovePos[0].localPosition;
            iTween.MoveTo(slotGiftItem.gameObject, ht);
            slotGiftItem.gameObject.SetActive(true);
        }
        slotGiftItem.userID = bn.userID;
        slotGiftItem.currentText.text = "赠送 吻";
        slotGiftItem.SetGift(bn.nickName, bn.headUrl, bn.giftID);
        // The gem animation plays only for the local player's own positive win; winMagic must
        // parse as an integer.
        if (bn.userID == ProfileInfo.Instance().player.id && int.Parse(bn.winMagic) > 0)
        {
            IEnumManager.Instance.InitGemstone();
            IEnumManager.Instance.StartGemIEnum(WHO.PLAYER, int.Parse(bn.winMagic));
        }
        if (bn.user_slot > 0)
        {
            slotGiftItem.slotRoll.Roll(bn.user_slot.ToString());
        }
        if (bn.multiple.Length > 0)
        {
            slotGiftItem.slotStar.Show(bn.multiple);
        }
        // Hides the banner 5 s after its latest update.
        Invoke("slotGiftItemMiss", 5);
    }

    public void ResetPositionY()
    {
        // Puts the chat content back at the Y0 top offset, the same value setMax uses for short
        // content.
        ChatContent.GetComponent<RectTransform>().offsetMax = new Vector3(0, Y0);
    }

    private void textGiftItemMiss()
    {
        textGiftItem.gameObject.SetActive(false);
    }

    private void slotGiftItemMiss()
    {
        slotGiftItem.gameObject.SetActive(false);
    }

    public void ClearChat()
    {
        int count = itemList.Count;
        // Destroys every chat line, newest first, and empties itemList.
        for (int i = count-1; i >= 0; i--)
        {
            Destroy(itemList[i]);
            itemList.RemoveAt(i);
        }
    }

    /// <summary>
    /// 飘心处理...
    /// </summary>
    /// <returns></returns>
    IEnumerator HeartGiftMove()
    {
        // Set before the first yield so Update doesn't start a second copy on the next frame.
        heartBarrageShowing = true;
        textHeartItem.gameObject.SetActive(true);
        // Relies on the caller's check that the queue is not empty, as Update does.
        BarrageNotice bn = heartNoticeList[0];
        heartNoticeList.RemoveAt(0);
        if (bn.type == BarrageType.HeartGift)
        {

            Debug.Log(bn.nickName + "  --  " + bn.broadcaster + "  --  " + bn.text);
            string content = "<color=#ffd200><size=45>" + bn.nickName + "</size></color>" + "<color=#ffffff><size=45> 赠送给 </size></color>"+ "<color=#00f6ff><size=45>" + bn.broadcaster + "</size></color>"+"<color=#ffffff><size=45>" + bn.text + "</size></color>";
            textHeartItem.SetHeartBarrage(content,bn.headUrl);
            // bn.text is replaced by the formatted markup, which AddNormalChat uses as is because
            // it has no HeartGift branch.
            bn.text = content;
            AddNormalChat(bn);
        }
        // Timing: the banner slides to V1 in 0.5 s, stays until 3.5 s, leaves for V2 in 0.2 s, and
        // the flag clears after another 0.5 s, about 4 s per heart.
        GameObject heart = textHeartItem.gameObject;
        heart.transform.localPosition = heartItemV0;
        System.Collections.Hashtable ht = new System.Collections.Hashtable();
        ht.Add("position", heartItemV1);
        ht.Add("islocal", true);
        ht.Add("time", 0.5f);
        ht.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(heart, ht);
        yield return new WaitForSeconds(3.5f);

        System.Collections.Hashtable ht2 = new System.Collections.Hashtable();
        ht2.Add("position", heartItemV2);
        ht2.Add("islocal", true);
        ht2.Add("time", 0.2f);
        ht2.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(heart, ht2);
        yield return new WaitForSeconds(0.5f);
        // Clearing the flag lets Update start the next queued heart.
        heartBarrageShowing = false;
    }

    void Update()
    {
        // Starts at most one heart coroutine at a time, guarded by heartBarrageShowing.
        if (heartNoticeList != null && heartNoticeList.Count > 0 && !heartBarrageShowing)
        {
            StartCoroutine("HeartGiftMove");
        }
    }

    public void ShowHeartRoleIntoRoom(BarrageNotice bn)
    {
        if (bn.type == BarrageType.GetIntoRoom)
        {
            string content = string.Empty;
            // Stages 2 and below get only the chat line, with no banner.
            if (bn.lucky_gift_stage > 2)
            {
                content = "<color=#00f6ff><size=45>" + bn.nickName + "</size></color>" + "<color=#ffffff><size=45>进入房间</size></color>";
                LowHeartTip.SetActive(true);
                LowHeartTip.transform.GetComponent<TextItem>().SetHeartBarrage(content,bn.headUrl);
                // Bands: 5–9 car, 10–14 car plus extras, 15–19 ship, 20–24 ship plus extra, 25–29
                // airplane, 30–33 airplane plus extras. Stages 3, 4 and above 33 show the tip
                // without changing any effects.
                if (bn.lucky_gift_stage >= 5 && bn.lucky_gift_stage < 10)
                {
                    for (int i = 0; i < LowCarHighEff.Length; i++)
                    {
                        LowCarHighEff[i].SetActive(false);
                    }
                    LowHeartCarEff.SetActive(true);
                    LowHeartShipEff.SetActive(false);
                    LowHeartAirplaneEff.SetActive(false);
                }
                else if (bn.lucky_gift_stage >= 10 && bn.lucky_gift_stage < 15)
                {
                    for (int i = 0; i < LowCarHighEff.Length; i++)
                    {
                        LowCarHighEff[i].SetActive(true);
                    }
                    LowHeartCarEff.SetActive(true);
                    LowHeartShipEff.SetActive(false);
                    LowHeartAirplaneEff.SetActive(false);
                }
                else if (bn.lucky_gift_stage >= 15 && bn.lucky_gift_stage < 20)
                {
                    LowHeartCarEff.SetActive(false);
                    LowShipHighEff.SetActive(false);
                    LowHeartShipEff.SetActive(true);
                    LowHeartAirplaneEff.SetActive(false);
                }
                else if (bn.lucky_gift_stage >= 20 && bn.lucky_gift_stage < 25)
                {
                    LowHeartCarEff.SetActive(false);
                    LowShipHighEff.SetActive(true);
                    LowHeartShipEff.SetActive(true);
                    LowHeartAirplaneEff.SetActive(false);
                }
                else if (bn.lucky_gift_stage >= 25 && bn.lucky_gift_stage < 30)
                {
                    for (int i = 0; i < LowAirplaneHighEff.Length; i++)
                    {
                        LowAirplaneHighEff[i].SetActive(false);
                    }
                    LowHeartCarEff.SetActive(false);
                    LowHeartShipEff.SetActive(false);
                    LowHeartAirplaneEff.SetActive(true);
                }
                else if (bn.lucky_gift_stage >= 30 && bn.lucky_gift_stage <= 33)
                {
                    for (int i = 0; i < LowAirplaneHighEff.Length; i++)
                    {
                        LowAirplaneHighEff[i].SetActive(true);
                    }
                    LowHeartCarEff.SetActive(false);
                    LowHeartShipEff.SetActive(false);
                    LowHeartAirplaneEff.SetActive(true);
                }
                CancelInvoke("lowheartMiss");
                // Example: stage 4 hides after 6 s, stage 12 after 10 s. Any earlier pending hide
                // is cancelled first.
                if (bn.lucky_gift_stage >= 8)
                {
                    Invoke("lowheartMiss", 10);
                }
                else
                {
                    Invoke("lowheartMiss", 6);
                }
            }
            else
            {

            }
            // Every entry notice gets a chat line, whatever its stage.
            AddNormalChat(bn);
        }
    }

    private void lowheartMiss()
    {
        // Hides the tip and the three main effect objects; the extra high-tier objects keep the
        // state last set for them.
        LowHeartTip.SetActive(false);
        if (LowHeartCarEff.activeSelf)
        {
            LowHeartCarEff.SetActive(false);
        }
        if (LowHeartAirplaneEff.activeSelf)
        {
            LowHeartAirplaneEff.SetActive(false);
        }
        if (LowHeartShipEff.activeSelf)
        {
            LowHeartShipEff.SetActive(false);
        }
    }

    public void ShareFriendBarrage(string msg)
    {
        // Goes through sendMessage, so the same empty and 100-byte checks apply and inputField is
        // cleared.
        sendMessage(msg, (int)BarrageType.SystemMessage);
     }
}
