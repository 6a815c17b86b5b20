using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// A panel around a "Scroll View" list: Init finds the list and hides, each row is drawn by
    /// OnUpdateCellInfo.
    /// </summary>
    public abstract class ScroViewPanel : PanelUI
    {
        protected ScroViewList scroViewList = null;

        public override void Init()
        {
            scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
            scroViewList.InitInfo();
            scroViewList.onUpdateDelegate = OnUpdateCellInfo;
            base.Init();
        }

        protected abstract void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo);

        /// <summary>
        /// The row of the button just clicked, a direct child of its cell.
        /// </summary>
        protected static CellDataInfo SelectedCellData()
        {
            GameObject go = EventSystem.current.currentSelectedGameObject;
            return go.transform.parent.GetComponent<ScroViewCell>().CellData;
        }

        protected static void SetText(ScroViewCell cell, string node, string text)
        {
            cell.transform.Find(node).GetComponent<Text>().text = text;
        }

        /// <summary>
        /// The cell's button of that name, with its label and one listener.
        /// </summary>
        protected static Button SetButton(ScroViewCell cell, string node, string label, UnityEngine.Events.UnityAction call)
        {
            Button btn = cell.transform.Find(node).GetComponent<Button>();
            btn.transform.Find("Text").GetComponent<Text>().text = label;
            btn.onClick.RemoveListener(call);
            btn.onClick.AddListener(call);
            return btn;
        }

        /// <summary>
        /// A person's name, department, ability and wage, as the fire list shows them.
        /// </summary>
        protected static string PeopleLines(PeopleInfo p)
        {
            return Lines(61, p.GetName(), 62, LgManager.GetDepartmentName(p.DepType), 78, (int)Mathf.Round(p.Ability), 79, p.GetWages());
        }

        /// <summary>
        /// Text 46's "label: value" lines, one a pair of label id and value.
        /// </summary>
        protected static string Lines(params object[] pairs)
        {
            string str = string.Empty;
            for (int i = 0; i < pairs.Length; i += 2)
            {
                str += (i == 0 ? string.Empty : "\n") + string.Format(LgManager.GetLgById(46), LgManager.GetLgById((int)pairs[i]), pairs[i + 1]);
            }
            return str;
        }
    }
}
