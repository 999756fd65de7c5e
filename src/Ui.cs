/*
 * Runs a text adventure on a UI canvas. A comma-separated story table loaded from Resources
 * becomes dialogue bubbles, and a short tap on empty screen runs the event code of the current
 * line: it advances the story, changes the weather, opens a chest or the shop, spawns a monster
 * panel, or restarts. Progress is kept in PlayerPrefs: the shown line ids, the collected clue ids,
 * and level, experience and health. Start replays the saved lines and restores the stats. The
 * static clue list and the if_change flag are shared state. create_chuange runs after each shown
 * line: it records progress, swaps scene art and music, and picks next_say either from a clue
 * condition or, through AorB, from the player's choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class Ui : MonoBehaviour
{
    /// <summary>
    /// Names of the background sprite and music clip now in use. create_chuange compares against
    /// them so that an unchanged value does not restart a fade.
    /// </summary>
    private string _scence = "scence_4", _music = "bg4";
    /// <summary>
    /// next_say is the id of the line the next tap will show. While a choice panel is open, it is
    /// still the id of the line that offered the choice. _weather is the current weather index, 1
    /// to 3, as rolled in event_1.
    /// </summary>
    private int next_say = 101, _weather = 1;
    /// <summary>
    /// The story table as rows of cells. Row 0 is the header holding the column names; every later
    /// row's first cell holds a line id.
    /// </summary>
    string[][] Array;
    string[] allitems;
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads. It holds clue ids the
    /// player has earned, and those ids gate branches, skills, the portrait and the ad.
    /// </summary>
    public static List<int> clue = new List<int>() { 1 };
    /// <summary>
    /// When false, taps on the story are ignored. Choice panels, monster panels, the shop and the
    /// stats panel clear it.
    /// </summary>
    public static bool if_change = true;
    /// <summary>
    /// Time of the last mouse press, used by adventure to tell a short tap from a long press.
    /// </summary>
    private float last_time;
    /// <summary>
    /// Event code of the current line, read from its "事件" column. a_event dispatches on it at the
    /// next tap.
    /// </summary>
    public int _event;
    /// <summary>
    /// Layout and the story table are prepared in Awake so the table exists before Start calls
    /// read, which looks up every saved line.
    /// </summary>
    private void Awake()
    {
        scence_adp();

        DescDataInit();
    }
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        // The static list outlives a scene, so each load starts it again before read() adds the save.
        clue = new List<int>() { 1 };
        read();
    }
    void Update()
    {
        adventure();
    }
    /// <summary>
    /// A width/height ratio of 0.5625 is 9/16. Screens at least that wide relative to their height
    /// make the scaler match height (1); narrower ones match width (0).
    /// </summary>
    void scence_adp()
    {
        if ((float)Screen.currentResolution.width / Screen.currentResolution.height >= 0.5625f)
        {
            transform.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }
        else
        {
            transform.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        adp_the();
    }
    void adp_the()
    {
        // Places "role" half a screen height up, less a fixed offset, and sizes "story" to the
        // full screen width and the height less a fixed margin. Both use the device resolution,
        // not the canvas size.
        transform.Find("role").transform.localPosition = new Vector3(0, (Screen.currentResolution.height / 2) - 103, 0);
        transform.Find("story").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height - 360);
    }
    public void to(string name)
    {
        SceneManager.LoadScene(name);
    }
    public void dele()
    {
        PlayerPrefs.DeleteAll();
    }
    public void dele_key(string _key)
    {
        PlayerPrefs.DeleteKey(_key);
    }
    void exitgame()
    {
        transform.Find("Exitgame").gameObject.SetActive(true);
    }
    public void show_tip(string _tip)
    {
        // Renames any tip still on screen so that the path lookups below find only the newly
        // created one; the old one keeps animating under "_tip".
        if(GameObject.Find("UI/commond/tip") != null)
        {
            GameObject.Find("UI/commond/tip").gameObject.name = "_tip";
        }
        new_commond("tip");
        GameObject.Find("UI/commond/tip").GetComponent<Text>().text = _tip;
        GameObject.Find("UI/commond/tip").GetComponent<Animator>().enabled = true;
    }
    /// <summary>
    /// Loads a prefab from Resources/Frefab and resets its local transform under UI/commond. It
    /// names the copy after the prefab so it can later be found by path.
    /// </summary>
    public static void new_commond(string p)
    {
        Transform _gr = GameObject.Find("UI/commond").transform;
        GameObject _gd = (GameObject)Instantiate(Resources.Load("Frefab/" + p));
        _gd.transform.SetParent(_gr.transform, false);
        _gd.transform.localScale = Vector3.one;
        _gd.transform.localPosition = Vector3.zero;
        _gd.transform.localRotation = Quaternion.identity;
        _gd.name = p;
    }
    /// <summary>
    /// Same as new_frefab's static sibling, but the parent path is given and the clone keeps
    /// Unity's default name. Callers that need a findable name set it themselves.
    /// </summary>
    public GameObject new_frefab(string d, string n)
    {
        Transform _gr = GameObject.Find(d).transform;
        GameObject _gd = (GameObject)Instantiate(Resources.Load("Frefab/" + n));
        _gd.transform.SetParent(_gr.transform, false);
        _gd.transform.localScale = Vector3.one;
        _gd.transform.localPosition = Vector3.zero;
        _gd.transform.localRotation = Quaternion.identity;
        return _gd;
    }
    /// <summary>
    /// These helpers look the object up by hierarchy path on every call. A path that matches
    /// nothing throws when its component is read.
    /// </summary>
    public static void dres_infor(string _d, string _i)
    {
        GameObject.Find(_d).GetComponent<Text>().text = _i;
    }
    public static void slider_infor(string _d, float _f)
    {
        GameObject.Find(_d).GetComponent<Slider>().value = _f;
    }
    public static void button_infor(string _d, int _f, string _c)
    { }
    public static void button_infor(GameObject g, int _f, string _c)
    { }
    public static void toggle_lock(string _d, string _which)
    { }
    public static void change_image(string _d, string _image)
    {
        GameObject.Find(_d).GetComponent<Image>().sprite = Resources.Load("Ui/main/" + _image, typeof(Sprite)) as Sprite;
    }
    public static void amount_image(string _d, float _image)
    {
        GameObject.Find(_d).GetComponent<Image>().fillAmount = _image;
    }
    /// <summary>
    /// Turns on the Toggle of the single child named _use and turns off the Toggle of each other
    /// child, so at most one stays selected.
    /// </summary>
    public static void which_use(string _d, string _use)
    {
        foreach (Transform button in GameObject.Find(_d).transform)
        {
            if (button.name == _use)
            {
                button.Find("Toggle").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                button.Find("Toggle").GetComponent<Toggle>().isOn = false;
            }
        }
    }
    /// <summary>
    /// Fades an Image to alpha 0.1 in steps of 0.05 every 0.05 s, swaps in a sprite from Ui/main,
    /// and fades back up. Each half takes about a second.
    /// </summary>
    IEnumerator Change_bg(string _d, string _m)
    {
        Color bg = GameObject.Find(_d).GetComponent<Image>().color;
        float b;
        for (b = 1; b >= 0.1f; b = b - 0.05f)
        {
            bg.a = b;
            GameObject.Find(_d).GetComponent<Image>().color = bg;
            yield return new WaitForSeconds(0.05f);
        }
        GameObject.Find(_d).GetComponent<Image>().sprite = Resources.Load("Ui/main/" + _m, typeof(Sprite)) as Sprite;
        for (b = 0.1f; b <= 1; b = b + 0.05f)
        {
            bg.a = b;
            GameObject.Find(_d).GetComponent<Image>().color = bg;
            yield return new WaitForSeconds(0.05f);
        }
        StopCoroutine(Change_bg(_d, _m));
    }
    /// <summary>
    /// Rows are split on '\r' only. With CRLF line endings, each row after the first therefore
    /// begins with '\n'; GetDataByIdAndName matches on that.
    /// </summary>
    void DescDataInit()
    {
        TextAsset sf = Resources.Load("Text/story", typeof(TextAsset)) as TextAsset; //txt转string数组存放
        allitems = sf.text.Split('\r');
        Array = new string[allitems.Length][];
        for (int i = 0; i < allitems.Length; i++)
        {
            Array[i] = allitems[i].Split(',');
        }
    }
    /// <summary>
    /// Finds the row whose first cell equals "\n" plus the id, then returns the cell under the
    /// header column named strName. Example: the text "id,名\r\n101,甲" gives row 1 first cell
    /// "\n101", so (101, "名") returns "甲". It returns "" when the table is empty, the id is absent,
    /// or the column name is missing. Row 0 is skipped because it is the header.
    /// </summary>
    string GetDataByIdAndName(int nId, string strName)
    {
        if (Array.Length <= 0)
            return "";
        int Hang = Array.Length;
        int Lie = Array[0].Length;
        for (int i = 1; i < Hang; i++)
        {
            string pa = string.Format("\n{0}", nId);
            if (Array[i][0] == pa)
            {
                for (int j = 0; j < Lie; j++)
                {
                    if (Array[0][j] == strName)
                        return Array[i][j];
                }
            }
        }
        return "";
    }
    void over_del()
    {
        PlayerPrefs.DeleteKey("血量");
        PlayerPrefs.DeleteKey("经验");
        PlayerPrefs.DeleteKey("等级");
    }
    /// <summary>
    /// Levels up at most once per call. Example: with 12 stored experience and a role.role_exp() of
    /// 10, the level rises by one, 2 experience is kept, and health is reset to role.role_blood().
    /// The bar then shows the stored experience over role.role_exp().
    /// </summary>
    void exp_count()
    {
        int exp = PlayerPrefs.GetInt("经验", 0) - role.role_exp();
        if (exp >= 0)
        {
            PlayerPrefs.SetInt("等级", PlayerPrefs.GetInt("等级", 1) + 1);
            PlayerPrefs.SetInt("经验", exp);
            GameObject.Find("main/role/level").GetComponent<Text>().text = PlayerPrefs.GetInt("等级", 1).ToString();

            PlayerPrefs.SetInt("血量", role.role_blood());
            blood_count();
        }
        GameObject.Find("main/role/power/num").GetComponent<Text>().text = PlayerPrefs.GetInt("经验", 0).ToString() + "/" + role.role_exp().ToString();
        GameObject.Find("main/role/power").GetComponent<Image>().fillAmount = (float)PlayerPrefs.GetInt("经验", 0) / role.role_exp();
    }
    /// <summary>
    /// Caps stored health at role.role_blood(), then redraws the number and the fill. The fill is
    /// stored health divided by that maximum.
    /// </summary>
    public void blood_count()
    {
        if (PlayerPrefs.GetInt("血量", 0) > role.role_blood())
        {
            PlayerPrefs.SetInt("血量", role.role_blood());
        }
        GameObject.Find("main/role/blood/num").GetComponent<Text>().text = PlayerPrefs.GetInt("血量", 0).ToString();
        GameObject.Find("main/role/blood").GetComponent<Image>().fillAmount = (float)PlayerPrefs.GetInt("血量", 0) / role.role_blood();

    }
    /// <summary>
    /// Rebuilds the story from the save. Index 0 is never written by storage, so the loop's first
    /// lookup falls back to 101, the opening line. It then shows saved entries 1 to the saved
    /// count. create_chuange then re-runs the last saved line to restore next_say, the event, the
    /// scene and the music. Its id equals the last saved one, so it is not stored twice.
    /// </summary>
    void read()
    {
        int c_say = PlayerPrefs.GetInt("对话数", 0);
        int say1 = 101;
        if (c_say > 0)
        {
            for (int i = 0; i <= c_say; i++)
            {
                say1 = PlayerPrefs.GetInt("对话ID" + i.ToString(), 101);
                create_dialog(say1);
            }
        }
        else
        {
            create_dialog(say1);
        }
        create_chuange(PlayerPrefs.GetInt("对话ID" + c_say.ToString(), 101));

        // Re-opens taps, since the restored last line may have left them closed.
        if_change = true;

        // A missing health key, as on a first run or after over_game, starts the player at
        // role.role_blood().
        if (!PlayerPrefs.HasKey("血量"))
        {
            PlayerPrefs.SetInt("血量", role.role_blood());
        }

        // Appends saved clues, which store_c wrote under indices 0 to count-1. Start sets the list
        // to {1} beforehand; after over_game, cue_del has set it to {1, 5}.
        for (int i = 0; i < PlayerPrefs.GetInt("线索", 0); i++)
        {
            clue.Add(PlayerPrefs.GetInt("线索数值" + i.ToString(), 1));
        }
        show_start();
    }
    void show_start()
    {
        dres_infor("main/role/level", PlayerPrefs.GetInt("等级", 1).ToString());
        dres_infor("main/role/power/num", PlayerPrefs.GetInt("经验", 0).ToString() + "/" + role.role_exp().ToString());
        amount_image("main/role/power", (float)PlayerPrefs.GetInt("经验", 0) / role.role_exp());

        dres_infor("main/role/blood/num", PlayerPrefs.GetInt("血量", 0).ToString());
        amount_image("main/role/blood", (float)PlayerPrefs.GetInt("血量", 0) / role.role_blood());

        dres_infor("main/role/gold", PlayerPrefs.GetInt("金币", 0).ToString());

        if (clue.Contains(2))
        {
            change_image("main/role/icon", "r_icon_1");
        }

        // A stored "lan" of 10 or more also grants clue 4 for this session; lan stops scrambling
        // at 9 or more.
        if (PlayerPrefs.GetInt("lan", 0) >= 10)
        {
            clue.Add(4);
        }
    }
    /// <summary>
    /// Picks a bubble prefab from the row. If the portrait cell contains "role", the names "旁白",
    /// "游戏" and "地图" get plain bubbles where literal \n sequences become line breaks; any other
    /// name gets a bubble with name and portrait. Without "role", the text is shown as is when the
    /// name contains "&lt;i&gt;", and otherwise it goes through lan.
    /// </summary>
    void create_dialog(int _n)
    {
        GameObject _gd = null;
        if (GetDataByIdAndName(_n, "角色头像").Contains("role"))
        {
            switch (GetDataByIdAndName(_n, "角色名字"))
            {
                case "旁白":
                    _gd = new_frefab("main/story/order", "word_3");
                    _gd.transform.Find("di/say").GetComponent<Text>().text = GetDataByIdAndName(_n, "文字内容").Replace("\\n", "\n");
                    break;
                case "游戏":
                    _gd = new_frefab("main/story/order", "word_4");
                    _gd.transform.Find("di/say").GetComponent<Text>().text = GetDataByIdAndName(_n, "文字内容").Replace("\\n", "\n");
                    break;
                case "地图":
                    _gd = new_frefab("main/story/order", "word_5");
                    _gd.transform.Find("di/say").GetComponent<Text>().text = GetDataByIdAndName(_n, "文字内容").Replace("\\n", "\n");
                    break;
                default:
                    _gd = new_frefab("main/story/order", "word_2");
                    _gd.transform.Find("name").GetComponent<Text>().text = GetDataByIdAndName(_n, "角色名字");
                    _gd.transform.Find("di/say").GetComponent<Text>().text = GetDataByIdAndName(_n, "文字内容");
                    _gd.transform.Find("monster").GetComponent<Image>().sprite = Resources.Load("Ui/role/" + GetDataByIdAndName(_n, "角色头像"), typeof(Sprite)) as Sprite;
                    break;
            }
        }
        else
        {
            if (GetDataByIdAndName(_n, "角色名字").Contains("<i>"))
            {
                _gd = new_frefab("main/story/order", "word_1");
                _gd.transform.Find("name").GetComponent<Text>().text = GetDataByIdAndName(_n, "角色名字");
                _gd.transform.Find("di/say").GetComponent<Text>().text = GetDataByIdAndName(_n, "文字内容");
                _gd.transform.Find("monster").GetComponent<Image>().sprite = Resources.Load("Ui/role/" + GetDataByIdAndName(_n, "角色头像"), typeof(Sprite)) as Sprite;
            }
            else
            {
                _gd = new_frefab("main/story/order", "word_1");
                _gd.transform.Find("name").GetComponent<Text>().text = GetDataByIdAndName(_n, "角色名字");
                _gd.transform.Find("di/say").GetComponent<Text>().text = lan(GetDataByIdAndName(_n, "文字内容"));
                _gd.transform.Find("monster").GetComponent<Image>().sprite = Resources.Load("Ui/role/" + GetDataByIdAndName(_n, "角色头像"), typeof(Sprite)) as Sprite;
            }
        }
        // Width follows the raw cell length. Under 11 characters it is 70 per character plus 30,
        // so 5 characters give 380; longer text is capped at 760. Height is the Text's preferred
        // height for the text just set, plus 30.
        int words = GetDataByIdAndName(_n, "文字内容").Length;
        float width;
        if (words < 11)
        {
            width = 70 * words + 30;
        }
        else
        {
            width = 760;
        }
        float high = _gd.transform.Find("di/say").GetComponent<Text>().preferredHeight;
        _gd.transform.Find("di").GetComponent<RectTransform>().sizeDelta = new Vector2(width, high + 30);
    }
    /// <summary>
    /// Each character is replaced with a probability that falls as the stored "lan" value rises.
    /// Random.Range(L, 11) yields L to 10, and values below 9 replace. So L = 0 replaces about 9 of
    /// 11 characters, L = 8 about 1 of 3, and L of 9 or more none. A replaced character becomes one
    /// of five symbols picked by Range(1, 6).
    /// </summary>
    string lan(string _s)
    {
        char[] ch = _s.ToCharArray();
        for (int i = 0; i < ch.Length; i++)
        {
            if (Random.Range(PlayerPrefs.GetInt("lan", 0), 11) < 9)
            {
                switch (Random.Range(1, 6))
                {
                    case 1:
                        ch[i] = '%';
                        break;
                    case 2:
                        ch[i] = '&';
                        break;
                    case 3:
                        ch[i] = '#';
                        break;
                    case 4:
                        ch[i] = '*';
                        break;
                    case 5:
                        ch[i] = '+';
                        break;
                }
            }
        }
        return new string(ch);
    }
    /// <summary>
    /// int.Parse throws if the "事件" cell is empty or missing, so every row must carry a numeric
    /// event.
    /// </summary>
    void create_chuange(int _c)
    {
        _event = int.Parse(GetDataByIdAndName(_c, "事件"));
        store_c(_c);

        // A "0" in the background or music column means keep the current one. Otherwise the name
        // is stored before its fade coroutine starts, because that coroutine reads the field.
        if (_scence != GetDataByIdAndName(_c, "背景") && GetDataByIdAndName(_c, "背景") != "0")
        {
            _scence = GetDataByIdAndName(_c, "背景");
            StartCoroutine(Change_bg());
        }
        if (_music != GetDataByIdAndName(_c, "音乐") && GetDataByIdAndName(_c, "音乐") != "0")
        {
            _music = GetDataByIdAndName(_c, "音乐");
            StartCoroutine(Change_music());
        }

        // Stores the line only when it differs from the last saved id. This keeps replays in read
        // from appending duplicates.
        if (_c != PlayerPrefs.GetInt("对话ID" + PlayerPrefs.GetInt("对话数", 0).ToString(), 101))
        {
            storage(_c);
        }

        next_say = _c;

        // A non-"0" option A means the line offers a choice. Taps are blocked and the panel is
        // placed by speaker kind: right for non-"role" portraits, centre for "旁白", left otherwise.
        // The early return keeps if_change false and leaves next_say as this line's id for AorB.
        if (GetDataByIdAndName(_c, "选项A") != "0")
        {
            if_change = false;
            if (!GetDataByIdAndName(_c, "角色头像").Contains("role"))
            {
                transform.Find("change").transform.position = new Vector3(120, 0, 0);
            }
            else if (GetDataByIdAndName(_c, "角色名字") == "旁白")
            {
                transform.Find("change").transform.position = new Vector3(0, 0, 0);
            }
            else
            {
                transform.Find("change").transform.position = new Vector3(-120, 0, 0);
            }
            transform.Find("change").gameObject.SetActive(true);
            transform.Find("change/left/image/Text").GetComponent<Text>().text = GetDataByIdAndName(_c, "对话A");
            transform.Find("change/right/image/Text").GetComponent<Text>().text = GetDataByIdAndName(_c, "对话B");
            return;
        }
        else if (clue.Contains(int.Parse(GetDataByIdAndName(_c, "条件满足"))))
        {
            next_say = int.Parse(GetDataByIdAndName(_c, "跳转对话A"));
            print("执行A");
        }
        else
        {
            next_say = int.Parse(GetDataByIdAndName(_c, "跳转对话B"));
            print("执行B");
        }
        print(clue);
        if_change = true;
    }
    /// <summary>
    /// next_say still holds the id of the line that showed the choice. Its "选项A" or "选项B" cell
    /// gives the id to show; any value other than "A" takes B. That line then runs through
    /// create_chuange, which may open a new choice.
    /// </summary>
    public void AorB(string _or)
    {
        if (_or == "A")
        {
            next_say = int.Parse(GetDataByIdAndName(next_say, "选项A"));
            create_dialog(next_say);
            create_chuange(next_say);
        }
        else
        {
            next_say = int.Parse(GetDataByIdAndName(next_say, "选项B"));
            create_dialog(next_say);
            create_chuange(next_say);
        }
    }
    /// <summary>
    /// Health at or below zero ends the game before any event runs. Codes 0 to 8 have fixed
    /// handlers and 9 ends the game. Any other code spawns a monster whose kind is the code minus
    /// 10 and whose level scales with it. Example: 20 gives kind 10 and a level from Range(5, 9),
    /// that is 5 to 8.
    /// </summary>
    void a_event(int _e)
    {
        if (PlayerPrefs.GetInt("血量", 0) <= 0)
        {
            over_game();
            return;
        }
        switch (_e)
        {
            case 0:
                event_0();
                break;
            case 1:
                event_1();
                break;
            case 2:
                event_2();
                break;
            case 3:
                event_3();
                break;
            case 4:
                event_4();
                break;
            case 5:
                event_5();
                break;
            case 6:
                event_6();
                break;
            case 7:
                event_7();
                break;
            case 8:
                event_8();
                break;
            case 9:
                over_game();
                break;
            default:
                event_d(_e - 10, Random.Range((_e - 8) / 3 + 1, (_e - 6) / 2 + 2));
                break;
        }
    }
    /// <summary>
    /// Runs every frame from Update. Only presses with no UI element selected count. A release
    /// within one second of the press, while if_change holds, is a tap; it scrolls the story list
    /// back to its origin and runs the current event.
    /// </summary>
    public void adventure()
    {
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                last_time = Time.time;
            }
            if (Input.GetMouseButtonUp(0) && Time.time - last_time <= 1f && if_change)
            {
                transform.Find("story/order").transform.localPosition = Vector3.zero;
                a_event(_event);
            }
        }
    }
    /// <summary>
    /// Records the row's clue once. New ids are saved under the current count, then the count goes
    /// up, so keys stay indexed 0 to count-1 for read.
    /// </summary>
    void store_c(int _cue)
    {
        int c_c = int.Parse(GetDataByIdAndName(_cue, "获得线索"));
        if (!clue.Contains(c_c))
        {
            clue.Add(int.Parse(GetDataByIdAndName(_cue, "获得线索")));
            string ss = PlayerPrefs.GetInt("线索", 0).ToString();
            PlayerPrefs.SetInt("线索数值" + ss, c_c);
            PlayerPrefs.SetInt("线索", PlayerPrefs.GetInt("线索", 0) + 1);
        }
    }
    void cue_del()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("线索", 0); i++)
        {
            PlayerPrefs.DeleteKey("线索数值" + i.ToString());
        }
        PlayerPrefs.DeleteKey("线索");
        // Reset to {1, 5} rather than {1}. over_game calls read next, which only appends to this
        // list.
        clue = new List<int>() { 1, 5 };
    }
    /// <summary>
    /// The count is raised before writing, so entries sit at indices 1 to count and index 0 stays
    /// unused.
    /// </summary>
    void storage(int _storage)
    {
        PlayerPrefs.SetInt("对话数", PlayerPrefs.GetInt("对话数", 0) + 1);
        PlayerPrefs.SetInt("对话ID" + PlayerPrefs.GetInt("对话数", 0).ToString(), _storage);
    }
    void talk_del()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("对话数", 0); i++)
        {
            PlayerPrefs.DeleteKey("对话ID" + i.ToString());
        }
        PlayerPrefs.DeleteKey("对话数");
    }
    public void event_0()
    {
        create_dialog(next_say);
        create_chuange(next_say);
    }
    /// <summary>
    /// Rolls a weather of 1 to 3 and fades the icon only when it changes; the story then advances
    /// as in event_0.
    /// </summary>
    void event_1()
    {
        int a_weather = Random.Range(1, 4);
        if (a_weather != _weather)
        {
            _weather = a_weather;
            StartCoroutine(Change_bg("main/role/weather", "weather_" + a_weather));
        }
        create_dialog(next_say);
        create_chuange(next_say);
    }
    /// <summary>
    /// The monster events roll a kind and a level from fixed exclusive ranges. Here both are 1 or
    /// 2; later events use higher bands.
    /// </summary>
    void event_2()
    {
        int _n = Random.Range(1, 3);
        int _l = Random.Range(1, 3);
        create_monster(_n, _l);
    }
    void event_3()
    {
        int _n = Random.Range(3, 6);
        int _l = Random.Range(3, 6);
        create_monster(_n, _l);
    }
    void event_4()
    {
        int _n = Random.Range(7, 11);
        int _l = Random.Range(5, 10);
        create_monster(_n, _l);
    }
    void event_5()
    {
        int _n = Random.Range(10, 15);
        int _l = Random.Range(8, 12);
        create_monster(_n, _l);
    }
    void event_6()
    {
        int _n = Random.Range(15, 18);
        int _l = Random.Range(10, 14);
        create_monster(_n, _l);
    }
    /// <summary>
    /// A chest with four equal outcomes: experience 5 to 10, health 1 to 3, nothing, or a monster
    /// of kind 1 to 3. That monster's level runs from half the player's level plus 1 up to the
    /// level minus 1. The first three set _event to 0, so the next tap continues the story.
    /// </summary>
    void event_7()
    {
        int _r = Random.Range(1, 5);
        int _free = 0;
        GameObject _t;

        switch (_r)
        {
            case 1:
                _free = Random.Range(5, 11);
                _t = new_frefab("main/story/order", "word_3");
                _t.transform.Find("di/say").GetComponent<Text>().text = "宝箱内有" + _free + "点经验";
                PlayerPrefs.SetInt("经验", PlayerPrefs.GetInt("经验", 0) + _free);
                exp_count();
                _event = 0;
                break;
            case 2:
                _free = Random.Range(1, 4);
                _t = new_frefab("main/story/order", "word_3");
                _t.transform.Find("di/say").GetComponent<Text>().text = "恢复了" + _free + "点血量";
                PlayerPrefs.SetInt("血量", PlayerPrefs.GetInt("血量", 0) + _free);
                blood_count();
                _event = 0;
                break;
            case 3:
                _t = new_frefab("main/story/order", "word_3");
                _t.transform.Find("di/say").GetComponent<Text>().text = "宝箱内什么也没有";
                _event = 0;
                break;
            case 4:
                int _n = Random.Range(1, 4);
                int _l = Random.Range(PlayerPrefs.GetInt("等级", 1) / 2 + 1, PlayerPrefs.GetInt("等级", 1));
                create_monster(_n, _l);
                break;
        }
    }
    /// <summary>
    /// Opens the shop, blocks taps and disables the role icon. _event becomes 0 so play resumes
    /// with the story.
    /// </summary>
    void event_8()
    {
        if_change = false;
        transform.Find("role/icon").GetComponent<Button>().interactable = false;
        new_frefab("main/story/order", "shop_c");
        _event = 0;
    }
    void over_game()
    {
        show_ad();
        for (int i = 0; i < transform.Find("story/order").childCount; i++)
        {
            Destroy(transform.Find("story/order").GetChild(i).gameObject);
        }
        talk_del();
        over_del();
        cue_del();
        read();
    }
    /// <summary>
    /// An ad shows only when one is ready, none is showing, and clue 3 is held.
    /// </summary>
    void show_ad()
    {
        if (Advertisement.IsReady() && clue.Contains(3) && !Advertisement.isShowing)
        {
            Advertisement.Show();
        }
    }
    void event_d(int _n, int _l)
    {
        create_monster(_n, _l);
    }
    /// <summary>
    /// Builds a battle panel from the stats the enemy object fills for this kind and level, and
    /// passes kind and level on to the panel's commond component. Taps stay blocked until something
    /// sets if_change again. Clue 106 enables the "fire/pow" button and clue 2 swaps the role art.
    /// The skill value uses the formula from show_num, so a stored skill of 6 shows 6/3 + 6/5 + 1 =
    /// 4.
    /// </summary>
    void create_monster(int n, int l)
        {
        string _n = "master__" + n.ToString();
        if_change = false;
        transform.Find("role/icon").GetComponent<Button>().interactable = false;
        GameObject boss = new_frefab("main/story/order", "master_nature");
        boss.name = "master_nature";
        enemy master = new enemy();
        master.nature(n, l);
        boss.transform.Find("zhe/name").GetComponent<Text>().text = master.name;
        boss.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load("Ui/role/" + _n, typeof(Sprite)) as Sprite;
        boss.transform.Find("zhe/say").GetComponent<Text>().text = master.Description;

        boss.transform.Find("nature/act").GetComponent<Text>().text = master._act.ToString();
        boss.transform.Find("nature/def").GetComponent<Text>().text = master.Defense.ToString();
        boss.transform.Find("nature/for").GetComponent<Text>().text = master.Agility.ToString();
        boss.transform.Find("nature/lev").GetComponent<Text>().text = master.Level.ToString();
        boss.transform.Find("nature/rar").GetComponent<Text>().text = master.Grade;
        boss.transform.Find("nature/spe").GetComponent<Text>().text = master.Special;

        boss.transform.Find("enemy/blood/num").GetComponent<Text>().text = master._blood.ToString();
        boss.transform.Find("enemy/power/num").GetComponent<Text>().text = master._pow.ToString();
        // The enemy's _pow is shown as a fraction of 100.
        boss.transform.Find("enemy/power").GetComponent<Image>().fillAmount = master._pow / 100f;
        boss.GetComponent<commond>().master_num(n, l);
        if (clue.Contains(106))
        {
            boss.transform.Find("fire/pow").GetComponent<Button>().interactable = true;
        }
        if (clue.Contains(2))
        {
            boss.transform.Find("role").GetComponent<Image>().sprite = Resources.Load("Ui/main/r_icon_1", typeof(Sprite)) as Sprite;
        }
        
        boss.transform.Find("role/act").GetComponent<Text>().text = role.role_act().ToString();
        boss.transform.Find("role/def").GetComponent<Text>().text = role.role_def().ToString();
        boss.transform.Find("role/skill").GetComponent<Text>().text = ((PlayerPrefs.GetInt("skill", 0) / 3) + (PlayerPrefs.GetInt("skill", 0) / 5) + 1).ToString();
        boss.transform.Find("role/lev").GetComponent<Text>().text = PlayerPrefs.GetInt("等级", 1).ToString();
    }
    /// <summary>
    /// Opens the stats panel and blocks taps. Study buttons 1 to 6 are enabled for each held clue
    /// 101 to 106.
    /// </summary>
    public void rolr_nature()
    {
        if_change = false;
        transform.Find("common").gameObject.SetActive(true);
        GameObject role_n = new_frefab("main/common/shelter", "role_nature");
        for (int i = 1; i < 7; i++)
        {
            if (clue.Contains(100 + i))
            {
                role_n.transform.Find("skill/study/" + i.ToString()).GetComponent<Button>().interactable = true;
            }
        }
        role_n.transform.Find("level").GetComponent<Text>().text = PlayerPrefs.GetInt("等级", 1).ToString();
        skill_lev(role_n);
        if (clue.Contains(2))
        {
            role_n.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load("Ui/main/r_icon_1", typeof(Sprite)) as Sprite;
            role_n.transform.Find("icon/name").GetComponent<Text>().text = "少女A";
        }

    }
    /// <summary>
    /// Each child of "nature" is named after a PlayerPrefs key. Its fill is the stored value out of
    /// 10, and its upgrade cost is the next value times 10; a stored 3 costs 40. The upgrade is
    /// disabled at 10.
    /// </summary>
    void skill_lev(GameObject _g)
    {
        foreach (Transform button in _g.transform.Find("nature").transform)
        {
            button.GetComponent<Text>().text = show_num(button.name);
            button.Find("Image").GetComponent<Image>().fillAmount = PlayerPrefs.GetInt(button.name, 0) / 10f;
            button.Find("up/golg/Text").GetComponent<Text>().text = ((PlayerPrefs.GetInt(button.name, 0) + 1) * 10).ToString();
            if (PlayerPrefs.GetInt(button.name, 1) == 10)
            {
                button.Find("up").GetComponent<Button>().interactable = false;
                button.Find("up/golg").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Integer formulas from the stored value v and the level. For "act" it is v × (level/6 + 1) +
    /// v/3 + 2: v 3 at level 7 gives 3×2 + 1 + 2 = 9. For "def" it is v × (level/7 + 1) + 1: v 2 at
    /// level 7 gives 5. "blood" shows current health, and any other key shows 10 × v.
    /// </summary>
    string show_num(string _s)
    {
        string _r;
        switch (_s)
        {
            case "act":
                _r = (PlayerPrefs.GetInt(_s, 0) * ((PlayerPrefs.GetInt("等级", 1) / 6) + 1) + (PlayerPrefs.GetInt(_s, 0) / 3) + 2).ToString();
                break;
            case "def":
                _r = (PlayerPrefs.GetInt(_s, 0) * ((PlayerPrefs.GetInt("等级", 1) / 7) + 1) + 1).ToString();
                break;
            case "skill":
                _r = ((PlayerPrefs.GetInt(_s, 0) / 3) + (PlayerPrefs.GetInt(_s, 0) / 5) + 1).ToString();
                break;
            case "blood":
                _r = PlayerPrefs.GetInt("血量", 0).ToString();
                break;
            default:
                _r = (10 * PlayerPrefs.GetInt(_s, 0)).ToString();
                break;
        }
        return _r;
    }

    /// <summary>
    /// Fades the "scence" SpriteRenderer down in 0.02 steps every 0.02 s, loads the sprite named by
    /// _scence from Ui/scene, then fades back up. Each half takes about a second.
    /// </summary>
    IEnumerator Change_bg()
    {
        Color c_bg2 = GameObject.Find("scence").transform.GetComponent<SpriteRenderer>().color;
        float a;
        for (a = 1; a >= 0.1f; a -= 0.02f)
        {
            c_bg2.a = a;
            GameObject.Find("scence").GetComponent<SpriteRenderer>().color = c_bg2;
            yield return new WaitForSeconds(0.02f);
        }
        GameObject.Find("scence").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Ui/scene/" + this._scence, typeof(Sprite)) as Sprite;
        for (a = 0.1f; a <= 1; a += 0.02f)
        {
            c_bg2.a = a;
            GameObject.Find("scence").GetComponent<SpriteRenderer>().color = c_bg2;
            yield return new WaitForSeconds(0.02f);
        }
        StopCoroutine(Change_bg());
    }
    /// <summary>
    /// Lowers the camera's AudioSource volume by 0.03 every 0.02 s, then swaps in the clip named by
    /// _music from the sound folder and plays it at full volume straight away, without a fade in.
    /// </summary>
    IEnumerator Change_music()
    {
        float s;
        for (s = 1; s >= 0.1f; s -= 0.03f)
        {
            GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = s;
            yield return new WaitForSeconds(0.02f);
        }
        GameObject.Find("Main Camera").GetComponent<AudioSource>().clip = Resources.Load("sound/" + this._music, typeof(AudioClip)) as AudioClip;
        GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 1;
        GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
        StopCoroutine(Change_music());
    }
}
