using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityMegaIntegration;

namespace SplashScreen
{
    public class SplashScreem : MonoBehaviour
    {
        public string copyRights = "Copy Right @ 2018";
        public string website = "https://www.studio.example/";
        public string privacyPolicy = "https://www.studio.example/studio/privacypolicy";
        public float speed = 0.001f;

        public Image bgLogo;
        public Image logoTxt;

        public Image outerImg;
        public Image centerImg;
        public Image gsImg;
        public Image outerStarImg;

        public Text copyRightTxt;
        public Text websiteTxt;
        public Text privacyPolicyTxt;

        public string nextScene = "MainMenu";
        public Image progressBar;
        public Text progressValue;
        public Text progressLoading;
        AsyncOperation asynOp;
        private float t;
        int dots;
        // Use this for initialization
		void Start () {
              // The canvas is registered only when a DialogueManager instance exists.
              if (DialogueManager.Instance)
              {
                    DialogueManager.Instance.setCanvas(gameObject);
              }
            logoTxt.enabled = false;
            progressLoading.enabled = false;
            progressBar.enabled = false;
            progressValue.enabled = false;
            // The logo text starts at zero scale and the background at five times its size, so
            // both tweens bring them to normal size.
            logoTxt.GetComponent<RectTransform>().localScale = Vector3.zero;
            bgLogo.GetComponent<RectTransform>().localScale = Vector3.one * 5f;
            LeanTween.scale(bgLogo.GetComponent<RectTransform>(), Vector3.one, 1f).setEaseInOutBack().setOnComplete(()=>{
                logoTxt.enabled = true;
                LeanTween.scale(logoTxt.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEaseInOutSine().setOnComplete(()=> {
                    StartCoroutine(displayCopyRight(copyRights));
                });
            });
		}
        //-------------------------------------------------------
        IEnumerator displayCopyRight(string msg)
        {
            copyRightTxt.text = string.Empty;
            string myMsg = string.Empty;
            // Each character is appended with a trailing underscore as a cursor, then the
            // coroutine waits speed seconds; a wait shorter than a frame still gives at most one
            // character per frame.
            foreach (char m in msg)
            {
                myMsg += m;
                copyRightTxt.text = myMsg + "_";
                yield return new WaitForSeconds(speed);
            }
            // The cursor is dropped, and the next coroutine started, only after the whole text is
            // shown.
            copyRightTxt.text = myMsg;
            StartCoroutine(displayWebsite(website));
        }
        //-------------------------------------------------------
        IEnumerator displayWebsite(string msg)
        {
            websiteTxt.text = string.Empty;
            string myMsg = string.Empty;
            foreach (char m in msg)
            {
                myMsg += m;
                websiteTxt.text = myMsg + "_";
                yield return new WaitForSeconds(speed);
            }
            websiteTxt.text = myMsg;
            StartCoroutine(displayPrivacyPolicy(privacyPolicy));
        }
        //-------------------------------------------------------
        IEnumerator displayPrivacyPolicy(string msg)
        {
			privacyPolicyTxt.text = string.Empty;
			string myMsg = string.Empty;
			foreach (char m in msg)
			{
				myMsg += m;
				privacyPolicyTxt.text = myMsg + "_";
				yield return new WaitForSeconds(speed);
			}
			privacyPolicyTxt.text = myMsg;
			loadMainMenu();
        }
        //-------------------------------------------------------
        private void loadMainMenu(){
			progressLoading.enabled = true;
			progressBar.enabled = true;
			progressValue.enabled = true;
			// asynOp stays null until here, which keeps Update idle through the splash animation.
			asynOp = SceneManager.LoadSceneAsync(nextScene);
		}
        //-------------------------------------------------------
        void Update(){
			if (asynOp != null && !asynOp.isDone){
                t += Time.deltaTime;
                // Every 0.35 seconds a dot is added; the fourth dot resets the text to Loading in
                // the same frame, so at most three dots show.
                if (t >= 0.35f)
                {
                    t = 0;
                    dots += 1;
                    progressLoading.text += ".";
                    if (dots > 3)
                    {
                        dots = 0;
                        progressLoading.text = "Loading";
                    }
                }
                progressBar.fillAmount = asynOp.progress;
                // Shows the remainder rather than the progress: at progress 0.9 this is Round(0.1
                // * 100) = 10, shown as "10".
                progressValue.text = Mathf.Round((1f - asynOp.progress) * 100).ToString("00");
            }
		}
        //-------------------------------------------------------
    }
}
