/*
 * Provides the networking, shared state and scene plumbing that the game's other code reaches
 * through static members. Tcp pools one socket per host and port. It writes a request buffer and
 * reads back a reply framed by a leading int length, retrying on failure. GLVar is a set of static
 * fields that modes, buildings and input handlers read and write directly, and SCfg.self exposes
 * the scene's camera, town, battle and object pools. SBackGround turns background presses, drags
 * and held presses into onClickCallback calls and relies on SCfg.self being set, while
 * SDepthManager derives z depth from position.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each instance owns at most one TcpClient and its stream at a time. request opens them on demand
/// and close drops them, so a failed exchange is followed by a fresh connect on the next attempt.
/// </summary>
public class Tcp {
    protected string host;
    protected int port;
    protected System.Net.Sockets.TcpClient client;
    protected System.Net.Sockets.NetworkStream ns;

    public Tcp(string _host, int _port) {
        host = _host;
        port = _port;
    }

    /// <summary>
    /// Registry of every Tcp handed out by Instance. All lookups and inserts happen under a lock on
    /// it, so concurrent callers asking for the same host and port share one object.
    /// </summary>
    private static Toolkit.NewSet instances = new Toolkit.NewSet();

    public static Tcp Instance(string _host, int _port) {
        // When the GAME_SERVER_HOST environment variable is set, it replaces the passed host
        // before the lookup, so the pooled instance is keyed by the overriding host.
        _host = System.Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? _host;
        lock (instances) {
            // Linear scan: the first instance with a matching host and port is reused; otherwise a
            // new one is created and registered.
            foreach (Tcp i in instances.Values) {
                if (i.host == _host && i.port == _port) {
                    return i;
                }
            }
            Tcp mu = new Tcp(_host, _port);
            instances.Add(mu);
            return mu;
        }
    }

    /// <summary>
    /// Sends buf and returns the reply body. It returns null when the server answers with a
    /// non-positive length or when every attempt fails. tryNum is the count of retries left: with
    /// tryNum 2 the call can run up to three attempts, each retry coming after the socket is closed
    /// and a 1.5 second sleep.
    /// </summary>
    public byte[] request(string method, byte[] buf, int tryNum)
    {
        byte[] result = null;
        try
        {
            if (null == client || !client.Connected)
            {
                Debug.Log(Toolkit.DateEx.format("HH:mm:ss") + " do:" +  method + " connect to ip:(" + host + ":" + port + ")");
                client = new System.Net.Sockets.TcpClient();
                client.Connect(host, port);
                // Timeouts are in milliseconds, so blocking reads and writes give up after 200
                // seconds and throw, which lands in the retry path below.
                client.SendTimeout = 200000;
                client.ReceiveTimeout = 200000;
                ns = client.GetStream();
            }
            ns.Write(buf, 0, buf.Length);
            ns.Flush();
            // Reply framing: an int length read through B2Input, then exactly that many body
            // bytes.
            Toolkit.B2Input input = new Toolkit.B2Input(ns);
            int rlen = input.readInt();
            // A zero or negative length ends the exchange with null and leaves the connection open
            // for the next call.
            if (rlen <= 0)
            {
                return null;
            }
            byte[] rbuf = new byte[rlen];
            readFully(ns, rbuf, 0, rlen);
            return rbuf;
        }
        catch (System.Exception ex)
        {
            // Closing first makes the retry reconnect instead of writing to the stream that just
            // failed.
            close();
            // Out of retries: report through Main.outOfNetWork and fall through to return null.
            if(tryNum <= 0)
            {
                Main.outOfNetWork("method:" + method + " Tcp Connection fail! " + ex);
            }
            else
            {
                System.Threading.Thread.Sleep(1500);
                Debug.Log("try tcp socket again method:" + method);
                // The retry's result becomes this call's result; the exception message is still
                // logged afterwards.
                result = request(method, buf,tryNum = tryNum - 1);
            }
            Debug.Log(ex.Message);
        }
        return result;
    }

    public void close() {
        try {
            if (null != client ) {
                client.Close();
            }
            if (null != ns) {
                ns.Close();
            }
            // Clearing both fields is what makes request see a missing client and reconnect; any
            // error while closing is only logged.
            client = null;
            ns = null;
        } catch (System.Exception ex) {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Reads until len bytes land in b starting at off, looping because a single Read may return
    /// fewer bytes than asked. A closed peer (Read returning 0) throws EndOfStreamException with
    /// the counts, and a negative len returns at once.
    /// </summary>
    public static void readFully(System.IO.Stream ns, byte[] b, int off, int len) {
        if (len < 0) {
            return;
        }
        int n = 0;
        // The loop performs at most 1000 Read calls and then stops, whether or not len bytes have
        // arrived.
        int tryNum = 1000;
        while (n < len) {
            if (tryNum-- <= 0)
                break;
            int count = ns.Read(b, off + n, len - n);
            if (0 == count) {
                throw new System.IO.EndOfStreamException("connection closed after " + n + " of " + len + " bytes");
            }
            if (count < 0) {
                return;
            }
            n += count;
        }
    }
}

/// <summary>
/// Process-wide game state held in static fields, read and assigned directly by other classes;
/// SBackGround, for example, checks currMode and writes lastClickTime.
/// </summary>
public class GLVar {
	public enum Mode {
		normal,
		fight,
		playBack,
		visit,
		/// <summary>
		/// load, main, self and own share normal's value, and about shares visit's, so a check such
		/// as currMode == Mode.normal is also true for those aliases.
		/// </summary>
		load = normal, main = normal, self = normal, own = normal, about = visit
	};
	
	public static Mode currMode = Mode.normal;
	
	/// <summary>
	/// Fixed 40 by 40 grids; valid indices run from 0 to 39 on each axis.
	/// </summary>
	public static SMapUnit[,] lattices = new SMapUnit[40,40];
	public static EdgeObj[,] edges = new EdgeObj[40,40];
	public static STown.State state = STown.State.load;
	public static long _sysTime = 0;
	public static ArrayList elixirStorages = new ArrayList();
	public static ArrayList goldStorages = new ArrayList();
	public static ArrayList darkElixirStorages = new ArrayList();
	public static ArrayList mortars = new ArrayList();
	public static ArrayList cannons = new ArrayList();
	public static ArrayList archer_Towers = new ArrayList();
	public static ArrayList wizard_Towers = new ArrayList();
	public static ArrayList bows = new ArrayList();
	public static ArrayList goldMines = new ArrayList();
	public static ArrayList elixirPumps = new ArrayList();
	public static ArrayList workers = new ArrayList();
	public static ArrayList barracks = new ArrayList();
	public static SSpell_Forge spell_Forge = null;
	public static SLaboratory laboratory = null;
	public static ArrayList buildUnits = new ArrayList();
	public static ArrayList tombStones = new ArrayList();
	public static SAlliance_Castle allianceCastle = null;
	public static SBuilding elixirPump = null;
	public static SBuilding elixirStorage = null;
	public static SBuilding barrack = null;
	public static SBuilding goldStorage = null;
	public static string uid = string.Empty;
	public static int useQueue = 0;
	public static STown_Hall town_Hall = null;
	public static ArrayList characters = new ArrayList();
	public static bool maxGold = false;
	public static bool maxElixir = false;
	public static bool isSpecialSearchPlayer = false;//是否正在搜索虚拟玩家
	public static ArrayList troopHousings = new ArrayList();
	public static string defaultEffect = "sfx/Tap";
    public static Vector2 historicalCoordinates = Vector2.zero;
    public static bool isCanClickScene = true;
	public static bool isOpenCloud = false;
	public static float ratioOfDis = 2.3f;
	public static long lastClickTime = 0;
	public static bool isFinishCfgData = false;
	public static bool isLogined = false;
    public static int troopHousingMaxCount = 5;
    public static int maxJoinClanRequestId = 0;
    public static int maxClanEventId = 0;
    public static int maxClanChatId = 0;
    public static int maxClanRequestTroopId = 0;
    public static SFUnit selectedUnit;
}

/// <summary>
/// Wrapper over MyAIPath that starts a search toward either a point or a transform, and stops both
/// searching and moving. Exceptions from SearchPath are logged as warnings instead of propagating.
/// </summary>
public class SAIPath : MyAIPath {
	
	public void startPathFinding(Vector3 targetPos) {
		try {
			this.targetPos = targetPos;
			// The point overload clears target so that a transform set by an earlier call does not
			// stay in place alongside the new targetPos.
			target = null;
			canSearch = true;
			SearchPath();
		} catch (System.Exception ex) {
			Debug.LogWarning(ex);
		}
	}

	public void startPathFinding(Transform target) {
		try {
			this.target = target;
			canSearch = true;
			SearchPath();
		} catch (System.Exception ex) {
			Debug.LogWarning(ex);
		}
	}
	
	/// <summary>
	/// Only the flags are cleared; no search call is made here.
	/// </summary>
	public void stopPathFinding() {
		canSearch = false;
		canMove = false;
	}
}

/// <summary>
/// Background input handler. A quick click invokes onClickCallback with MyMainCamera.lastHit. In
/// fight mode a held press repeats that click, first after 0.3 seconds and then every 0.2 seconds,
/// until release, a drag or a disabled camera stops it.
/// </summary>
public class SBackGround : UIEventListener {
	private bool isDrag;
	public CallbackWithParam onClickCallback;
	private bool m_isPressed;
	private bool isLowFps;
	private bool ignorDrag;
	/// <summary>
	/// Fight mode refuses input while Main.fps is below this value of 4.
	/// </summary>
	private float minFps = 4;

	private float timeCount = 0.3f;
	private void Start() {
        SDepthManager.setBackGroundDepth(gameObject);
	}
	
	private void OnClick() {
		// Low frame rate in fight mode: warn, cancel any held-press repeat, run the release path,
		// and clear isLowFps again 2 seconds later through setFpsFlg.
		if (GLVar.currMode == GLVar.Mode.fight && Main.fps < minFps) {
			isLowFps = true;
			CancelInvoke("LongPress");
			UIDataUtil.noticeInfo("TID_zhenlvguodi", Color.red);
			OnPress(false);
			Invoke("setFpsFlg", 2);
			return;
		}
		// A drag of at least 2 units sets isDrag, and the click that ends it is swallowed and
		// resets the flag. Once a held press has started repeating, ignorDrag keeps drags from
		// setting isDrag.
		if (isDrag && !ignorDrag) {
			isDrag = false;
			return;
		}
		// Clicks pass only where UIPGuide allows a click on this object.
		if (!UIPGuide.self.isOnClick(gameObject)) {
			return;
		}
		if (null != onClickCallback) {
			onClickCallback(MyMainCamera.lastHit);
		}
	}
	
	private void OnDrag(Vector2 delta) {
		float dis = delta.magnitude;
		if (dis < 2) {
			return;
		}

		if (!ignorDrag) {
			isDrag = true;
			CancelInvoke("LongPress");
		}
	}

	private void setFpsFlg() {
		isLowFps = false;
	}
	
	private void OnPress(bool isPressed) {
		// Stamped on every press and release in any mode, before the mode check, as a FileTime
		// value in 100-nanosecond ticks.
		GLVar.lastClickTime = System.DateTime.Now.ToFileTime();
		if (isPressed) {
			// Outside fight mode a press does nothing beyond the timestamp; clicks still arrive
			// through OnClick.
			if (GLVar.currMode != GLVar.Mode.fight) {
				return;
			}
			// isLowFps stays set for 2 seconds after a low-fps rejection, so presses in that
			// window are refused even if fps has recovered.
			if (Main.fps < minFps || isLowFps) {//低帧率
				isLowFps = true;
				CancelInvoke("LongPress");
				UIDataUtil.noticeInfo("TID_zhenlvguodi", Color.red);
				OnPress(false);
				Invoke("setFpsFlg", 2);
				return;
			}
			m_isPressed = true;
			ignorDrag = false;
			timeCount = 0.3f;
			// The IsInvoking check keeps a second pending LongPress from being queued if presses
			// overlap.
			if (!IsInvoking("LongPress")) {
				Invoke("LongPress", timeCount);
			}
		}
		else {
			m_isPressed = false;
			ignorDrag = false;
			CancelInvoke("LongPress");
			// Release re-shows panelScreemProc after 0.3 seconds, undoing the hide done in
			// LongPress.
			Invoke("panelScreemProc", 0.3f);
		}
	}

	private void panelScreemProc() {
		SCfg.self.panelScreemProc.SetActive(true);
	}

	/// <summary>
	/// Each run fires one OnClick and schedules itself again in 0.2 seconds. It stops once
	/// m_isPressed is false or a drag was detected before repetition began. If the main camera
	/// component is disabled, it runs the release path and stops.
	/// </summary>
	private void LongPress() {
		if (!m_isPressed || isDrag) {
			return;
		}
		MyMainCamera cam = SCfg.self.mainCamera.GetComponent<MyMainCamera>();
		if (!cam.enabled) {
			OnPress(false);
			return;
		}
		OnClick();
		// From here on, drags no longer cancel the repetition.
		ignorDrag = true;
		SCfg.self.panelScreemProc.SetActive(false);
		timeCount = 0.2f;
		Invoke("LongPress", timeCount);
	}

	/// <summary>
	/// Same callback as a click, but only in normal mode (including its aliases) and without the
	/// drag, fps or guide checks.
	/// </summary>
	private void OnClickZhedan() {
		if (GLVar.currMode != GLVar.Mode.normal) {
			return;
		}
		
		if (null != onClickCallback) {
			onClickCallback(MyMainCamera.lastHit);
		}
	}
}

/// <summary>
/// Scene singleton holding inspector references and object pools; other code reaches them through
/// SCfg.self.
/// </summary>
public class SCfg : MonoBehaviour {
    public const string version = "0.98";
	public static SCfg self;
	public SBackGround background;
	public MyMainCamera mainCamera;
	public UICamera uiCamera;
	public STown town;
	public FBattle battle;
	public HUDText hudtxt;
	public GameObject panelScreemProc;
    public GameObject emptyObj;
    public static string channel = ChlType.ChlGfanAnd;
    public static bool isSandbox = true;
    public static bool isLowResource = true;
	public AnimationCurve paraCurve;
	public BulletPool bulletPool = new BulletPool();
	public TombStonePool tombstonePool = new TombStonePool();
	public Explosion2Pool explosion2Pool = new Explosion2Pool();
	public EdgePool edgePool = new EdgePool();
	public WallPool wallPool = new WallPool();
	
	public AirDefensePool airDefensePool = new AirDefensePool();
	public AllianceCastlePool allianceCastlePool = new AllianceCastlePool();
	public ArcherTowerPool archerTowerPool = new ArcherTowerPool();
	public BarrackPool barrackPool = new BarrackPool();
	public BowPool bowPool = new BowPool();
	public CannonPool cannonPool = new CannonPool();
	public CommunicationsMastPool communicationsMastPool = new CommunicationsMastPool();
	public ElixirPumpPool elixirPumpPool = new ElixirPumpPool();
	public ElixirStoragePool elixirStoragePool = new ElixirStoragePool();
	public GoblinHutPool goblinHutPool = new GoblinHutPool();
	public GoblinMainPool goblinMainPool = new GoblinMainPool();
	public GoldMinePool goldMinePool = new GoldMinePool();
	public GoldStoragePool goldStoragePool = new GoldStoragePool();
	public LaboratoryPool laboratoryPool = new LaboratoryPool();
	public MortarPool mortarPool = new MortarPool();
	public SpellForgePool spellForgePool = new SpellForgePool();
	public TeslaTowerPool teslaTowerPool = new TeslaTowerPool();
	public TownHallPool townHallPool = new TownHallPool();
	public TroopHousingPool troopHousingPool = new TroopHousingPool();
	public WizardTowerPool wizardTowerPool = new WizardTowerPool();
	public WorkerBuildingPool workerBuildingPool = new WorkerBuildingPool();

	public SCfg() {
		// Assigned in the constructor, so self points at the most recently constructed SCfg.
		self = this;
	}

	private void Awake() {
	}
}

/// <summary>
/// Channel identifier strings; SCfg.channel holds one of them, ChlGfanAnd by default.
/// </summary>
public class ChlType {
	public const string ChlDemo = "demo";
	public const string ChlNone = "none"; 
	public const string Chl25pp = "25pp";
	public const string Chl91_IOS = "91ios";
	public const string Chl91_AND = "91and";
	public const string ChlMI = "mi";
	public const string ChlApp = "app";
	public const string Chl360 = "360";
	public const string ChlDownjoy = "downjoy";
	public const string ChlUCAnd = "ucAnd";
	public const string ChlUCIOS = "ucIOS";
	public const string ChlIapppay = "inapppay";
	public const string ChlNduoa = "nduoa";
	public const string ChlGfanAnd = "gfanAnd";

}

/// <summary>
/// Static helpers that set a transform's position so that overlapping sprites sort by depth.
/// </summary>
public class SDepthManager : MonoBehaviour {
	private static float minY = -775;
	private static float maxY = 775;
	private static float minD = -500;
	private static float maxD = 500;
	/// <summary>
	/// This one zeroes world y and leaves z unchanged.
	/// </summary>
	public static void setObstacleDepth(GameObject go) {
		Vector3 v = go.transform.position;
		v.y = 0;
		go.transform.position = v;
	}
	
	public static void setShadeDepth(SShadow shade) {
		// Layers sit at fixed offsets from the body's local z. Here z is 502 minus the body's z,
		// so a body at z 100 puts its shade at 402. Ruins use 504, turf uses 506, and the
		// background takes a flat 510.
		float z = 502 - shade.selfBody.transform.localPosition.z;
		Vector3 v = shade.transform.localPosition;
		v.z = z;
		shade.transform.localPosition = v;
	}
	
	public static void setTurfDepth(STurf t) {
		float z = 506 - t.selfBody.transform.localPosition.z;
		Vector3 v = t.transform.localPosition;
		v.z = z;
		t.transform.localPosition = v;
	}

	public static void setRuinsDepth(SRuins t) {
		float z = 504 - t.selfBody.transform.localPosition.z;
		Vector3 v = t.transform.localPosition;
		v.z = z;
		t.transform.localPosition = v;
	}

	/// <summary>
	/// Maps local y linearly from [-775, 775] onto z in [-500, 500]. For example, y 0 gives scale
	/// 0.5 and z 0, and y 387.5 gives scale 0.75 and z 250. Values outside the range extrapolate,
	/// so y 1550 gives z 1000.
	/// </summary>
	public static void setDepth(GameObject go) {
		Vector3 v = go.transform.localPosition;
		float py = v.y;
		float scale = (py - minY) / (maxY - minY);
		float pz = scale * (maxD - minD) + minD;
		v.z = pz;
		go.transform.localPosition = v;
	}

	public static void setBackGroundDepth(GameObject go) {
		Vector3 v = go.transform.localPosition;
		v.z = 510;
		go.transform.localPosition = v;
	}
}
