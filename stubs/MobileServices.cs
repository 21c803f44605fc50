// Stand-in for the mobile-services plugin (billing, ads, game services, saved games, device popups): a plain stand-in; no store, ad network or sign-in service is reached.
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnionAssets.FLE {
	public class CEvent {
		public string name;
		public object data;
	}

	public class EventDispatcher : MonoBehaviour {
		private Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

		public void addEventListener(string eventName, Action listener) { Add(eventName, listener); }
		public void addEventListener(string eventName, Action<CEvent> listener) { Add(eventName, listener); }
		public void removeEventListener(string eventName, Action listener) { Remove(eventName, listener); }
		public void removeEventListener(string eventName, Action<CEvent> listener) { Remove(eventName, listener); }

		private void Add(string eventName, Delegate listener) {
			if (!_listeners.ContainsKey(eventName)) _listeners[eventName] = new List<Delegate>();
			_listeners[eventName].Add(listener);
		}

		private void Remove(string eventName, Delegate listener) {
			if (_listeners.ContainsKey(eventName)) _listeners[eventName].Remove(listener);
		}

		public void dispatch(string eventName, object data = null) {
			List<Delegate> list;
			if (!_listeners.TryGetValue(eventName, out list)) return;
			CEvent e = new CEvent { name = eventName, data = data };
			foreach (Delegate d in list.ToArray()) {
				if (d is Action) SA_Events.Raise((Action)d);
				else SA_Events.Raise((Action<CEvent>)d, e);
			}
		}
	}
}

// Raises a plugin event one handler at a time; a failing handler is logged and the rest still run.
internal static class SA_Events {
	public static void Raise(Action ev) {
		if (ev == null) return;
		foreach (Delegate d in ev.GetInvocationList()) {
			try { ((Action)d)(); } catch (Exception ex) { Debug.LogError(ex.ToString()); }
		}
	}

	public static void Raise<A>(Action<A> ev, A arg) {
		if (ev == null) return;
		foreach (Delegate d in ev.GetInvocationList()) {
			try { ((Action<A>)d)(arg); } catch (Exception ex) { Debug.LogError(ex.ToString()); }
		}
	}
}

public class SA_Singleton<T> : UnionAssets.FLE.EventDispatcher where T : MonoBehaviour {
	private static T _instance;

	public static T instance {
		get {
			if (!HasInstance) {
				GameObject go = new GameObject(typeof(T).Name);
				_instance = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}

	// Unity's == : a destroyed object counts as none.
	public static bool HasInstance {
		get { MonoBehaviour kept = _instance; return kept != null; }
	}
}

// ---- Billing ----

public class GooglePurchaseTemplate {
	public string SKU;
	public GooglePurchaseState state;
}

public class GoogleProductTemplate {
	public string SKU, title, price;
}

public class BillingResult {
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) {
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess { get { return response == 0; } }
}

public class AndroidInventory {
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	internal List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public GoogleProductTemplate GetProductDetails(string sku) {
		GoogleProductTemplate p = products.Find(x => x.SKU == sku);
		return p ?? new GoogleProductTemplate { SKU = sku, title = "", price = "" };
	}

	public bool IsProductPurchased(string sku) {
		return purchases.Exists(x => x.SKU == sku && x.state == GooglePurchaseState.PURCHASED);
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	public AndroidInventory inventory = new AndroidInventory();
	private List<string> _skus = new List<string>();
	private Dictionary<string, string> _prices = new Dictionary<string, string>();

	public void addProduct(string sku) {
		if (!_skus.Contains(sku)) _skus.Add(sku);
	}

	public void loadStore() {
		// Setup always reports success at once, whereas the real plugin first connects to the
		// device's billing service.
		dispatch("on_billing_setup_finished", new BillingResult(0, "Setup successful"));
	}

	public void retrieveProducDetails() {
		inventory.products.Clear();
		foreach (string sku in _skus) {
			string price;
			if (!_prices.TryGetValue(sku, out price)) price = "";
			inventory.products.Add(new GoogleProductTemplate { SKU = sku, title = sku, price = price });
		}
		dispatch("on_retrieve_produc_finished", new BillingResult(0, "Inventory refresh done"));
	}

	public void purchase(string sku) {
		// Every purchase fails with a nonzero response, where the real plugin opens the store's
		// payment flow. MarkPurchased is the only way to add a purchase here.
		dispatch("on_product_purchased", new BillingResult(1, "Not paid: no store is reachable"));
	}

	/// <summary>
	/// Consuming affects only purchases recorded through MarkPurchased, which are kept in memory.
	/// </summary>
	public void consume(string sku) {
		GooglePurchaseTemplate bought = inventory.purchases.Find(x => x.SKU == sku && x.state == GooglePurchaseState.PURCHASED);
		if (bought == null) {
			dispatch("on_product_consumed", new BillingResult(8, "Item not owned"));
			return;
		}
		inventory.purchases.Remove(bought);
		dispatch("on_product_consumed", new BillingResult(0, "Successful consume", bought));
	}

	// Tests only: the store's price for a SKU, used when products are retrieved (updates a retrieved one too).
	public void SetPrice(string sku, string price) {
		_prices[sku] = price;
		foreach (GoogleProductTemplate p in inventory.products) {
			if (p.SKU == sku) p.price = price;
		}
	}

	// Tests only: a purchase paid outside the stand-in; it is recorded and reported as the store would.
	// Static, so that the host's call, which reaches instance methods only, cannot mark one bought.
	public static void MarkPurchased(string sku) {
		GooglePurchaseTemplate bought = new GooglePurchaseTemplate { SKU = sku, state = GooglePurchaseState.PURCHASED };
		instance.inventory.purchases.Add(bought);
		instance.dispatch("on_product_purchased", new BillingResult(0, "Purchase successful", bought));
	}
}

// ---- Ads ----

public class UM_AdManager : SA_Singleton<UM_AdManager> {
	// Host and tests only: whether ads were initialised, and how many interstitials were asked for.
	public bool IsInited;
	public int InterstitialCount;

	public void Init() {
		IsInited = true;
		Console.WriteLine("[ads] initialised");
	}

	public void StartInterstitialAd() {
		InterstitialCount++;
		Console.WriteLine("[ads] interstitial requested (" + InterstitialCount + ")");
	}
}

// ---- Game services ----

public class GooglePlayerTemplate {
	public string name;
}

public class GooglePlayConnectionResult {
	public GP_GamesActivityResultCodes code;
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public GooglePlayerTemplate player;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static GPConnectionState state;

	// A new connection object is a new app session: nobody is signed in yet.
	void Awake() {
		state = GPConnectionState.STATE_UNCONFIGURED;
	}

	// Sign-in answers on the next frame, as the services would, and succeeds as the machine's user.
	public void connect() {
		if (state == GPConnectionState.STATE_CONNECTED || state == GPConnectionState.STATE_CONNECTING) return;
		state = GPConnectionState.STATE_CONNECTING;
		StartCoroutine(SignIn());
	}

	IEnumerator SignIn() {
		yield return null;
		// Sign-in always succeeds after one frame, using the local user name. The real service can
		// show its sign-in screen and can fail or be cancelled.
		SA_Singleton<GooglePlayManager>.instance.player = new GooglePlayerTemplate { name = Environment.UserName };
		state = GPConnectionState.STATE_CONNECTED;
		dispatch("connection_result_received", new GooglePlayConnectionResult { code = GP_GamesActivityResultCodes.RESULT_OK });
		dispatch("player_connected");
	}

	// Signing out: the game services' connect button while connected.
	public void disconnect() {
		if (state != GPConnectionState.STATE_CONNECTED) return;
		state = GPConnectionState.STATE_DISCONNECTED;
		dispatch("player_disconnected");
	}
}

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager> {
	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;

	// Host and tests only: each leaderboard's best score, and the unlocked achievements.
	public Dictionary<string, long> Scores = new Dictionary<string, long>();
	public List<string> Achievements = new List<string>();

	void Awake() {
		SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", () => SA_Events.Raise(OnPlayerConnected));
		SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_disconnected", () => SA_Events.Raise(OnPlayerDisconnected));
	}

	public void Connect() {
		SA_Singleton<GooglePlayConnection>.instance.connect();
	}

	public UM_ConnectionState ConnectionSate {
		get {
			switch (GooglePlayConnection.state) {
				case GPConnectionState.STATE_CONNECTING: return UM_ConnectionState.CONNECTING;
				case GPConnectionState.STATE_CONNECTED: return UM_ConnectionState.CONNECTED;
				case GPConnectionState.STATE_DISCONNECTED: return UM_ConnectionState.DISCONNECTED;
				default: return UM_ConnectionState.UNDEFINED;
			}
		}
	}

	public void SubmitScore(string leaderboardId, long score) {
		long best;
		if (!Scores.TryGetValue(leaderboardId, out best) || score > best) Scores[leaderboardId] = score;
	}

	public void UnlockAchievement(string id) {
		if (Achievements.Contains(id)) return;
		Achievements.Add(id);
		Debug.Log("Achievement unlocked: " + id);
	}

	public void ShowLeaderBoardsUI() {
		Console.WriteLine("[leaderboards]");
		foreach (KeyValuePair<string, long> s in Scores) Console.WriteLine("  " + s.Key + ": " + s.Value);
	}

	public void ShowAchievementsUI() {
		Console.WriteLine("[achievements]");
		foreach (string id in Achievements) Console.WriteLine("  " + id);
	}
}

// ---- Saved games ----

public class GooglePlayResult {
	public bool isSuccess;
	public string message;

	public GooglePlayResult(bool isSuccess, string message) {
		this.isSuccess = isSuccess;
		this.message = message;
	}
}

public class GP_SpanshotLoadResult : GooglePlayResult {
	public GP_Snapshot Snapshot;

	public GP_SpanshotLoadResult(bool isSuccess, string message, GP_Snapshot snapshot) : base(isSuccess, message) {
		Snapshot = snapshot;
	}
}

public class GP_SnapshotMeta {
	public string Title, Description, CoverImageUrl;
	public long LastModifiedTimestamp;
}

public class GP_Snapshot {
	public GP_SnapshotMeta meta = new GP_SnapshotMeta();
	public string stringData;
	public byte[] bytes;
}

public class GP_SnapshotConflict {
	public GP_Snapshot Snapshot;
	public GP_Snapshot ConflictingSnapshot;

	public GP_SnapshotConflict(GP_Snapshot kept, GP_Snapshot conflicting) {
		Snapshot = kept;
		ConflictingSnapshot = conflicting;
	}

	public void Resolve(GP_Snapshot choice) {
		SA_Singleton<GooglePlaySavedGamesManager>.instance.Keep(choice);
	}
}

public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager> {
	public static event Action ActionNewGameSaveRequest;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
	public static event Action<GP_SnapshotConflict> ActionConflict;
	public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;

	public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();
	private Dictionary<string, GP_Snapshot> _snapshots = new Dictionary<string, GP_Snapshot>();
	private long _lastStamp;

	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string spanshotData, long PlayedTime) {
		// The timestamp comes from the local clock and is kept strictly increasing, so two saves
		// in the same millisecond still differ.
		_lastStamp = Math.Max(_lastStamp + 1, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
		// Snapshots are kept only in this object's memory, so nothing survives the process. The
		// real service stores them with the player's account.
		GP_Snapshot snap = new GP_Snapshot { stringData = spanshotData, bytes = Encoding.UTF8.GetBytes(spanshotData ?? "") };
		snap.meta.Title = name;
		snap.meta.Description = description;
		snap.meta.CoverImageUrl = "";
		snap.meta.LastModifiedTimestamp = _lastStamp;
		GP_Snapshot kept;
		if (_snapshots.TryGetValue(name, out kept)) {
			SA_Events.Raise(ActionConflict, new GP_SnapshotConflict(kept, snap));
		} else {
			Keep(snap);
		}
	}

	internal void Keep(GP_Snapshot snap) {
		// A snapshot is keyed by its title, so saving under an existing title raises
		// ActionConflict instead. Only Resolve replaces the stored one.
		_snapshots[snap.meta.Title] = snap;
		SA_Events.Raise(ActionGameSaveResult, new GP_SpanshotLoadResult(true, "Snapshot saved", snap));
	}

	public void LoadAvailableSavedGames() {
		AvailableGameSaves.Clear();
		foreach (GP_Snapshot s in _snapshots.Values) AvailableGameSaves.Add(s.meta);
		SA_Events.Raise(ActionAvailableGameSavesLoaded, new GooglePlayResult(true, "Loaded " + AvailableGameSaves.Count + " saved games"));
	}

	public void LoadSpanshotByName(string name) {
		GP_Snapshot snap;
		if (name != null && _snapshots.TryGetValue(name, out snap)) {
			SA_Events.Raise(ActionGameSaveLoaded, new GP_SpanshotLoadResult(true, "Snapshot loaded", snap));
		} else {
			SA_Events.Raise(ActionGameSaveLoaded, new GP_SpanshotLoadResult(false, "No saved game named " + name, null));
		}
	}

	public void ShowSavedGamesUI(string title, int maxNumberOfSavedGamesToShow) {
		Console.WriteLine("[saved games] " + title);
		int shown = 0;
		foreach (GP_Snapshot s in _snapshots.Values) {
			if (shown++ >= maxNumberOfSavedGamesToShow) break;
			Console.WriteLine("  " + s.meta.Title + ": " + s.meta.Description);
		}
	}
}

// ---- Device popups ----

public class AndroidMessage {
	public static AndroidMessage Create(string title, string message) {
		// The message is printed to the console instead of being shown as a device popup.
		Console.WriteLine("[popup] " + title + ": " + message);
		return new AndroidMessage();
	}
}

public class AndroidDialog : MonoBehaviour {
	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidDialog Create(string title, string message) {
		AndroidDialog dialog = new GameObject("AndroidDialog").AddComponent<AndroidDialog>();
		// Nothing appears on screen: the result arrives only when Answer is called on the dialog
		// object.
		Console.WriteLine("[dialog] " + title + ": " + message + " (YES/NO)");
		return dialog;
	}

	// The player's tap on one of the buttons (the host: `call AndroidDialog Answer YES`).
	public void Answer(AndroidDialogResult result) {
		SA_Events.Raise(OnComplete, result);
		Destroy(gameObject);
	}
}

public static class SA_StatusBar {
	private static string _text = "";

	public static string text {
		get { return _text; }
		set { _text = value; Console.WriteLine("[status] " + value); }
	}
}

public class BaseIOSFeaturePreview : MonoBehaviour {
}

public class DefaultPreviewButton : MonoBehaviour {
	public void EnabledButton() { enabled = true; }
	public void DisabledButton() { enabled = false; }
}
