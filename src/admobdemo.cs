using UnityEngine.UI;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes by Awake so that only one set of ad event handlers ever exists; other scripts
/// reach it through instance.
/// </summary>
public class admobdemo : MonoBehaviour {
	public static admobdemo instance;

	public string appID = string.Empty;
	public string bannerID = string.Empty;
	public string interstitialID = string.Empty;
	public string videoID = string.Empty;
	public string nativeBannerID = string.Empty;
	public bool DisplayVideo;
	public bool isRewardedVideoCompleted = false;

	BannerView bannerView;
	InterstitialAd interstitialAd;
	RewardBasedVideoAd rewardBasedVideoAd;

	AdRequest bannerRequest;
	AdRequest interstitialRequest;
	AdRequest rewardBasedVideoRequest;

	public bool  once;
	public bool Opened;
	public bool Video;
	public bool Video_m;
	/**Video tips*/
	public int Videohint;
	public bool interstitial_0;
    void Start () {
		
	}
	void Awake(){
		if (!instance) {
			instance = this;
			DontDestroyOnLoad (gameObject);
			// Only the first instance registers handlers; later copies are destroyed before they
			// can add duplicates.
			initAdmob ();
		} else {
			Destroy (gameObject);
		}
	}
	// Initialize ADMOB
	public  void  initAdmob() {
		appID = "YOUR_ADMOB_APP_ID";
		bannerID = "YOUR_BANNER_AD_UNIT_ID";
		interstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		nativeBannerID = "YOUR_BANNER_AD_UNIT_ID";
		// initialize interstitial banner
		interstitialAd=new InterstitialAd(interstitialID);
		// initialize Rewarded Video
		rewardBasedVideoAd = RewardBasedVideoAd.Instance;

		// request 
		bannerRequest = new AdRequest.Builder().Build();
		interstitialRequest = new AdRequest.Builder().Build();
		rewardBasedVideoRequest = new AdRequest.Builder().Build();

		// A function of getting interstitial successfully
		interstitialAd.OnAdLoaded += (object sender, System.EventArgs args) => {
			interstitialAd.Show();
		};
		// A function of getting interstitial failed: it is not loaded again at once; the next
		// ShowInterstitial asks for one.
		interstitialAd.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => {
		};
		//interstitial is opening
		interstitialAd.OnAdOpening += (object sender, System.EventArgs args) => {
			Time.timeScale = 1;

			Videohint = 3;
			interstitial_0 = true;

			// Video_m is a one-shot request from the level-end code; opening the interstitial
			// turns it into Video, which animt and LevelGame poll each frame and clear.
			if (Video_m) {
				Video = true;
				Video_m = false;
			}
			Volume.volume.FocusStatus = 0;
		};

		// A function of getting video successfully 
		rewardBasedVideoAd.OnAdLoaded += (object sender, System.EventArgs args) => {
			// Auto-show only while DisplayVideo is set; OnAdOpening clears it, so later background
			// loads stay hidden.
			if (DisplayVideo) {
				rewardBasedVideoAd.Show ();
			}
		};
		// A function of getting video failed: it is not loaded again at once; the next
		// ShowRewardedVideo asks for one.
		rewardBasedVideoAd.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => {
		};
		rewardBasedVideoAd.OnAdOpening += (object sender, System.EventArgs args) => {
			Opened = true;

			DisplayVideo = false;



			// Videohint: 3 once an ad opens, 1 when the video completes, 2 when it closes after
			// completing.
			Videohint = 3;
		};

		//video is over
		rewardBasedVideoAd.OnAdClosed += (object sender, System.EventArgs args) => {

			Time.timeScale = 1;
			// Reward state is reported only if OnAdCompleted fired before the close; the flag is
			// reset for the next video.
			if (isRewardedVideoCompleted) {
				isRewardedVideoCompleted = false;
				Videohint=2;
			}

			DisplayVideo = false;


		};
		//end video
		rewardBasedVideoAd.OnAdCompleted += (object sender, System.EventArgs args) => {
			Videohint=1;
			Time.timeScale = 1;
			isRewardedVideoCompleted = true;

		};
	
	}
	void Update () {
		RaycastHit hit;
		// Both once and Opened must be set; a ray from the main camera along world +Z, up to 150
		// units, that hits an object named "Cube" clears them and restores timeScale.
		if (once) {
			if (Opened && Physics.Raycast (Camera.main.transform.position,new Vector3(0,0,150), out hit,150)) {
				if (hit.collider != null) {
					if (hit.collider.name == "Cube") {
						once = false;
						Opened = false;
						Time.timeScale = 1;
					}
				}
			}
		}
	}
	public void ShowBannerMiddle() {
		// Custom position 230, 215 from the top-left corner; each call destroys the banner before
		// it, so RemoveBanner acts on the only banner.
		if (bannerView != null) {
			bannerView.Destroy ();
		}
		this.bannerView = new BannerView(bannerID, AdSize.Banner, 230, 215);
		bannerView.LoadAd(bannerRequest);
	}
	public void ShowBannerTop() {
		if (bannerView != null) {
			bannerView.Destroy ();
		}
		this.bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);
		bannerView.LoadAd(bannerRequest);
	}
	public void RemoveBanner() {
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}
	// load Interstitial
	public void ShowInterstitial() {
		if (interstitialAd.IsLoaded()) {
			interstitialAd.Show();
		} else {
			// Not ready yet: the OnAdLoaded handler shows it once the load completes.
			interstitialAd.LoadAd(interstitialRequest);
		}
	}
	// remove Interstitial
	public void Removeinterstitial() {
		interstitialAd.Destroy();
	}
	// load Rewarded Video
	public void ShowRewardedVideo() {
		// Does nothing unless a level end has set Video_m.
		if (Video_m) {
			if (rewardBasedVideoAd.IsLoaded ()  && DisplayVideo) {
				rewardBasedVideoAd.Show ();
			} else {

				// A new load is shown by OnAdLoaded only while DisplayVideo is set.
				AdRequest request = new AdRequest.Builder ().Build ();
				rewardBasedVideoAd.LoadAd (request, videoID);

			}
		}
	}
}
