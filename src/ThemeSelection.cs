/*
 * Manages theme unlocks and selection, stored in PlayerPrefs under each theme's name plus "Status"
 * and under "SelectedTheme". Start seeds missing keys, applies the saved theme and builds the
 * buttons. UpdateUI rebinds every button so that locked themes buy and unlocked ones apply. A
 * successful purchase and every apply write PlayerPrefs and call UpdateUI again, so labels and
 * listeners follow the stored state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class ThemeSelection : MonoBehaviour
{
    public Theme[] totalThemes;
    public GameObject sorryPanel;
    public ParticleSystem effect;
    //-------------------------------------------------------

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < totalThemes.Length; i++)
        {
            // Only the first theme starts unlocked; existing keys are left alone, so earlier
            // purchases survive a restart.
            if (i == 0)
            {
                if (!PlayerPrefs.HasKey(totalThemes[i].name+"Status"))
                {
                    PlayerPrefs.SetString(totalThemes[i].name+ "Status", "UnLocked");
                }
            }
            else
            {
                if (!PlayerPrefs.HasKey(totalThemes[i].name+"Status"))
                {
                    PlayerPrefs.SetString(totalThemes[i].name+ "Status", "Locked");
                }
            }

        }
        if (!PlayerPrefs.HasKey("SelectedTheme"))
        {
            PlayerPrefs.SetInt("SelectedTheme", 0);
        }
        applyTheme(PlayerPrefs.GetInt("SelectedTheme", 0));
        SoundsController.Instance.UpdateMusic(PlayerPrefs.GetInt("SelectedTheme", 0));
        UpdateUI();
        // applyTheme played the effect above, so stopping it here keeps it from showing on
        // startup.
        effect.Stop();
    }
    //-------------------------------------------------------
    void UpdateUI()
    {
        for (int i = 0; i < totalThemes.Length; i++)
        {
            // Only the exact string Locked counts as locked; any other value shows the theme as
            // unlocked.
            if (PlayerPrefs.GetString(totalThemes[i].name+"Status") == "Locked")
            {
                totalThemes[i].isLocked = true;
                // id and cost are copied each iteration so each listener keeps its own theme
                // rather than the loop variable's final value.
                int id = i; int cost = totalThemes[i].buyingCost;
                // Listeners are removed first because UpdateUI runs again after each purchase or
                // apply, which would otherwise stack duplicate handlers.
                totalThemes[i].actionButton.onClick.RemoveAllListeners();
                totalThemes[i].actionButton.onClick.AddListener(() =>
                {
                    purchaseTheme(id,cost);
                    SoundsController.Instance.playButtonFx();
                });
                totalThemes[i].lockedImage.SetActive(true);
                totalThemes[i].buttonTxt.text = totalThemes[i].buyingCost.ToString() + " $";
            }
            else
            {
                int id = i;
                totalThemes[i].actionButton.onClick.RemoveAllListeners();
                totalThemes[i].actionButton.onClick.AddListener(() =>
                {
                    applyTheme(id);
                    SoundsController.Instance.playButtonFx();
                    SoundsController.Instance.UpdateMusic(id);
                });
                totalThemes[i].lockedImage.SetActive(false);
                if (id == PlayerPrefs.GetInt("SelectedTheme", 0))
                {
                    totalThemes[id].buttonTxt.text = "Applied";
                }
                else
                {
                    totalThemes[id].buttonTxt.text = "Apply";
                }
            }

        }
    }
    //-------------------------------------------------------
    public void purchaseTheme(int themeID,int cost)
    {
        print("Theme _" + themeID.ToString() + " has cost " + cost);
        if (UIManager.getTotalMoney() >= cost)
        {
            // updateTotalMoney subtracts its argument, so this deducts the cost; with 150 coins
            // and a cost of 100, 50 remain.
            UIManager.updateTotalMoney(cost);
            PlayerPrefs.SetString(totalThemes[themeID].name+"Status","UnLocked");
            UpdateUI();
            Analytics.CustomEvent(totalThemes[themeID].name + " ThemePurchased");
        }
        else
        {
            print("Sorry! not enough money");
            sorryPanel.SetActive(true);
        }
        
    }
    //-------------------------------------------------------
    public void applyTheme(int themeID)
    {
        // The id is saved only after GameControler changes the look, and UpdateUI then moves the
        // Applied label to it.
        GameControler.instance.OnChangeLook(themeID);
        PlayerPrefs.SetInt("SelectedTheme", themeID);
        print("Theme _" + themeID.ToString() + " has been applied");
        UpdateUI();
        effect.Play();
    }
    //-------------------------------------------------------
    [System.Serializable]
    public class Theme
    {
   
        /// <summary>
        /// name also forms the PlayerPrefs key, so two themes with the same name share one unlock
        /// status.
        /// </summary>
        public string name = string.Empty;
        public bool isLocked;
        public int buyingCost = 100;
        public GameObject lockedImage;
        public Button actionButton;
        public Text buttonTxt;
    }
//-------------------------------------------------------
}
