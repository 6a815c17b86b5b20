/*
 * Provides a reusable text-entry dialog. A caller calls Show with a default string and then
 * assigns clickEvent, because both Show and Hide clear it. On a button press the text is
 * sanitized, compared with the default, and passed to clickEvent along with the button type. A
 * return of 0 closes the dialog and resumes the game if one was already running, while any other
 * return keeps the dialog open for a follow-up step such as a confirmation box.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class InputUI : MonoBehaviour , IUIManager
    {
        private Text titleText = null;
        private Text contextText = null;
        private InputField inputfield = null;

        /// <summary>
        /// Receives the button type and the filtered text. Returning 0 closes the dialog, and any
        /// other value keeps it open.
        /// </summary>
        public InputInfoBoxDelegate clickEvent = null;

        /// <summary>
        /// The default text passed to Show. A filtered result equal to it is reported as type 1.
        /// </summary>
        private string oldStr = null;
        public void Init()
        {
            Transform plane = transform.Find("plane");

            titleText = plane.Find("title").GetComponent<Text>();

            Transform inputnode = plane.Find("inputNode");

            contextText = inputnode.Find("des").GetComponent<Text>();
            inputfield = inputnode.Find("InputField").GetComponent<InputField>();
            
            Transform btnlistnode = plane.Find("btnlist");
            Text oktext = btnlistnode.Find("0").Find("Text").GetComponent<Text>();
            oktext.text = LgManager.GetLgById(34);

            Text notext = btnlistnode.Find("1").Find("Text").GetComponent<Text>();
            notext.text = LgManager.GetLgById(35);
            
            // Starts hidden once the fixed button labels are set.
            Hide();
        }
        
        public void Show()
        {
            transform.gameObject.SetActive(true);
            // Moves the dialog to the end of its siblings so it draws over the other UI.
            transform.SetAsLastSibling();
        }
        public void Show(string defaultStr)
        {
            oldStr = defaultStr;
            titleText.text = LgManager.GetLgById(157);
            contextText.text = LgManager.GetLgById(158);
            clickEvent = null;
            inputfield.text = defaultStr;
            Show();
        }
        public void Hide()
        {
            transform.gameObject.SetActive(false);
            clickEvent = null;
        }
        // Start is called before the first frame update
        void Start()
        {
            
        }

        private string GetNewStr(string inputStr)
        {
            // Quotes, ampersands and angle brackets become a full-width question mark before
            // WordFilter runs. The filtered output is what callers receive.
            inputStr = inputStr.Replace("'", "？");
            inputStr = inputStr.Replace("\"", "？");
            inputStr = inputStr.Replace("&", "？");
            inputStr = inputStr.Replace("<", "？");
            inputStr = inputStr.Replace(">", "？");

            string goodStr = string.Empty;
            WordFilter.filter(inputStr,out goodStr,2);

            return goodStr;
        }

         /// <summary>
         /// Removes quotes and the exact lowercase words delete, update and insert, and turns
         /// &amp;, &lt; and &gt; into entity text. The &amp; is replaced first so the &amp; inside
         /// the new entities is not replaced again.
         /// </summary>
         public static string FilteSQLStr(string Str)
        {
            Str = Str.Replace("'", "");
            Str = Str.Replace("\"", "");
            Str = Str.Replace("&", "&amp");
            Str = Str.Replace("<", "&lt");
            Str = Str.Replace(">", "&gt");
            Str = Str.Replace("delete", "");
            Str = Str.Replace("update", "");
            Str = Str.Replace("insert", "");
            return Str;
        }

        public void BtnClickEvent(int nType)
        {
            if (nType == 0)
            {
                // Confirm with an empty field returns at once and leaves the dialog open.
                if (inputfield.text == string.Empty)
                {
                    return;
                }
            }
            string str = GetNewStr(inputfield.text);
            // A result equal to the default, including text that filtering reduces to it, is sent
            // as type 1. Callers therefore treat it like any non-confirm press.
            if (str.Equals(oldStr))
            {
                nType = 1;
            }
            // Read before the callback runs, because the callback may start a game. Resuming
            // therefore depends on the state at the moment of the press.
            bool oldIsEnterGame = Game.Instance.IsEnterGame;

            int resultType = 0;
            if (clickEvent != null)
            {
                resultType = clickEvent.Invoke(nType ,str);
            }
            
            if(resultType == 0)
            {
                Hide();

                if (oldIsEnterGame == true)
                {
                    Game.Instance.ResumePause();
                }
            }
        }
    }
}
