/*
 * Runs the title screen. Begin opens the shared input box for a hotel name and starts the game on
 * confirm. Load opens the save list in fetch mode. GameClick opens a store page chosen by
 * platform. On Show, iOS builds toggle an extra object by comparing the device date with a fixed
 * cutoff.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class MainUI : MonoBehaviour , IUIManager
    {
        private Button loadBtn = null;

        /// <summary>
        /// Assigned in the Inspector and toggled only by UpdateAnswerBtn on iOS.
        /// </summary>
        [SerializeField]
        private GameObject gameobj = null;
        public void Init()
        {
            # region UI
        

            loadBtn  = transform.Find("load").GetComponent<Button>();
            

            #endregion
        }

        public void Show()
        {
            transform.gameObject.SetActive(true);
            transform.SetAsLastSibling();

            UpdateAnswerBtn();
        }
        public void Hide()
        {
            transform.gameObject.SetActive(false);
        }

        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }

      
        public void Begin()
        {
            AdsManager.Instance.Ready();
            Game.Instance.InputUI.Show(string.Empty);
            // Assigned after Show, because Show(string) clears clickEvent. With an empty default,
            // text that filters to empty counts as unchanged and starts no game.
            Game.Instance.InputUI.clickEvent = BeginEvent;
        }

        private int BeginEvent(int type,string inputStr)
        {
            if (type == 0)
            {
                // The report uses the name plus a localized suffix, but BeginGame receives the
                // name as typed.
                string finalName = string.Format("{0}{1}" , inputStr , LgManager.GetLgById(20));
                string report = string.Format(LgManager.GetLgById(175) , finalName);
                Game.GameDataManager.AddReport(report);

                Game.Instance.BeginGame(inputStr);
            }
            // Always returns 0, so the input box closes after any press.
            return 0;
        }
        public void Load()
        {
            AdsManager.Instance.Ready();
            Game.Instance.SaveFileUI.Show(SaveType.fetchFile);
        }

        private void UpdateAnswerBtn ()
        {
            MyPlatformType type = Game.Instance.PlatformType;

            if (type != MyPlatformType.Platform_Ios)
            {
                // On other platforms gameobj keeps whatever active state it already has.
                return;
            }

            int year = System.DateTime.Now.Year;
            int month = System.DateTime.Now.Month;
            int day = System.DateTime.Now.Day;

            // Before the cutoff day, by the device's local clock, the object is hidden, and from
            // then on it is shown.
            if (year == 2020 && month == 12 && day <= 29)
            {
                gameobj.SetActive(false);
            }
            else
            {
                gameobj.SetActive(true);
            }
        }

        public void GameClick()
        {
            // The default link, used for any platform not matched below.
            string url = "https://store-a.example/app/000000";
            
            MyPlatformType type = Game.Instance.PlatformType;
            if (type == MyPlatformType.Platform_Ios)
            {
                url = "https://store-b.example/app/id0000000000";
            }
            else if (type == MyPlatformType.Platform_Android)
            {
                url = "https://store-a.example/app/000000";
            }
            else if (type == MyPlatformType.Platform_haouyou)
            {
                url = "https://store-c.example/a/000000.htm";
            }
            else if (type == MyPlatformType.Platform_4399)
            {
                // One platform gets an empty string, which is still passed to OpenURL.
                url = string.Empty;
            }

            Application.OpenURL(url);
        }

    }

}
