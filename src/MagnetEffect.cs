/*
 * Gives the player a timed coin magnet. enableMagnet turns on a sphere trigger and its timer UI,
 * OnTriggerEnter sends each coin that enters toward the selected player, and Update counts up to
 * magnetTime before switching both off again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagnetEffect : MonoBehaviour
{
    public float magnetTime = 5f;
    float catchTime;

    public bool catchCoins;
    public GameObject magnetUI;
    public Image timeFiller;
    public Text timeTxt;
    //-------------------------------------------------------
    void Start()
    {
        // The trigger and UI start off, so nothing is attracted until enableMagnet runs.
        this.GetComponent<SphereCollider>().enabled = false;
        magnetUI.SetActive(false);
    }
    //-------------------------------------------------------
    public void enableMagnet(){
        catchTime = 0;
        this.GetComponent<SphereCollider>().enabled = true;
        magnetUI.SetActive(true);
        timeTxt.text = catchTime.ToString("00");
        timeFiller.fillAmount = 1;
        catchCoins = true;
    }
    //-------------------------------------------------------
    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Coins")
        {
            if (Other.gameObject.GetComponent<Coin>())
            {
                if(GameControler.instance.getSelectedPlayerTransform() != null){
                    Other.gameObject.GetComponent<Coin>().moveTowards(GameControler.instance.getSelectedPlayerTransform());
                }
            }
        }
    }
    //-------------------------------------------------------
    void Update(){
        if(catchCoins){
            catchTime += Time.deltaTime;
            // The text and bar are still written on the frame the magnet expires, after the UI has
            // been hidden.
            if (catchTime >= magnetTime)
            {
                catchCoins = false;
                magnetUI.SetActive(false);
                this.GetComponent<SphereCollider>().enabled = false;
            }
            timeTxt.text = catchTime.ToString("00");
            // This is the fraction of time remaining; with magnetTime 5 and catchTime 2 the bar
            // sits at (5 - 2) / 5 = 0.6.
            timeFiller.fillAmount = (magnetTime - catchTime)/magnetTime;
        }
    }
}
