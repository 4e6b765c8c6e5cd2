/*
 * Drives a scope zoom from a UI Scrollbar. ZoomBtn swaps the zoom button for the scrollbar.
 * onvaluchaged maps the scrollbar value to a zoom level 0–3 on the player's GunHanddle. Each frame
 * in the GAME state, Update zooms out and hides the scrollbar once its value drops to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class zoommanager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to whichever instance awoke last; Instance returns null before any Awake runs.
    /// </summary>
    private static zoommanager instance ;
    public GameObject Slider;
    public GameObject player;

   public static zoommanager Instance
    {
      get
        {
           return instance;
        }
  }


    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
         if (Slider != null)
        {
              // Starting at 0 means Update's zoom-out branch runs on the first GAME frame where
              // Zoomimg exists.
              Slider.GetComponent<Scrollbar>().value = 0;
        }
        player = GameObject.FindGameObjectWithTag("Player");
      
       

    }
    public  void GetPlayer()
    {
        player = GameObject.FindGameObjectWithTag("Player");

    }
    public void ZoomBtn()
    {
        GUIManager.Instance.zoomBtn.SetActive(false);
        Slider.SetActive(true);
        // 0.2 is above zero, so Update does not close the scrollbar, and it falls in the first
        // band, level 0.
        Slider.GetComponent<Scrollbar>().value = 0.2f;
    }
   
    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.mainstate != GameManager.MainStates.GAME)
        {
            return;
        }
        else
        {
            if (player == null)
            {
                // Looks the player up again by the "Player" tag, for example after the player
                // object is replaced.
                GetPlayer();
            }

            if (Slider.GetComponent<Scrollbar>().value <= 0f && GUIManager.Instance.Zoomimg != null) 
            {
                    GUIManager.Instance.Zoomimg.SetActive(false);
                    GUIManager.Instance.zoomBtn.SetActive(true);
                    player.GetComponent<GunHanddle>().Zoomminus();
                    Slider.SetActive(false);
            }
        }
    }
    public void onvaluchaged()
    {
        // Example: 0.6 lies in [0.5, 0.75), so ZoomAdjust(2); a value of exactly 0 matches no band
        // and is left to Update.
        if (Slider.GetComponent<Scrollbar>().value > 0 && Slider.GetComponent<Scrollbar>().value < 0.25)
        {
            player.GetComponent<GunHanddle>().Zoom();
            player.GetComponent<GunHanddle>().ZoomAdjust(0);
        }
        else if (Slider.GetComponent<Scrollbar>().value >= 0.25 && Slider.GetComponent<Scrollbar>().value < 0.5)
        {
            player.GetComponent<GunHanddle>().Zoom();
            player.GetComponent<GunHanddle>().ZoomAdjust(1);
        }
        else if (Slider.GetComponent<Scrollbar>().value >= 0.5 && Slider.GetComponent<Scrollbar>().value < 0.75)
        {
            player.GetComponent<GunHanddle>().Zoom();
            player.GetComponent<GunHanddle>().ZoomAdjust(2);
        }
        else if (Slider.GetComponent<Scrollbar>().value >= 0.75 && Slider.GetComponent<Scrollbar>().value <= 1)
        {
            player.GetComponent<GunHanddle>().Zoom();
            player.GetComponent<GunHanddle>().ZoomAdjust(3);
        }
    }
}
