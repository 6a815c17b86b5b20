/*
 * Shows a list of people and a title, both given by the caller. Each row holds the shared person
 * lines and then education, age, sex and fire wages, plus the entry year in a third text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// A department's staff, one row a person with the fire list's figures.
    /// </summary>
    public class PeopleListUI : ScroViewPanel
    {
        private Text titleText = null;

        public override void Init()
        {
            // The title text is found before base.Init, which finds the list and hides the panel.
            titleText = transform.Find("title").GetComponent<Text>();
            base.Init();
        }

        public void Show(List<PeopleInfo> list, string des)
        {
            titleText.text = des;
            // The panel is shown first, and the list is then copied into a List<CellDataInfo>, the
            // type UpdateShow takes.
            Show();
            scroViewList.UpdateShow(new List<CellDataInfo>(list), true);
        }

        protected override void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
        {
            PeopleInfo p = (PeopleInfo)dataInfo;
            SetText(cell, "text1", PeopleLines(p));
            SetText(cell, "text2", Lines(80, LgManager.GetXueLitName(p.XueLi), 81, p.Age, 82, LgManager.GetSex(p.Sex), 83, p.FireWagesString()));
            SetText(cell, "text3", Lines(84, p.GetEntryYearStr()));
        }
    }
}
