/*
 * Shows the recruitment pool from ZhaoPinManager with a count line. Each row's hire button passes
 * the clicked person to ZhaoPinManager.ZhaoPin; on success the pool, FuncUI's number and an open
 * DepartmentUI are redrawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// The recruitment pool, one row a candidate with a hire button "btn".
    /// </summary>
    public class ZhaoPingUI : ScroViewPanel
    {
        private Text numText = null;

        public override void Init()
        {
            numText = transform.Find("num").GetComponent<Text>();
            base.Init();
        }

        public override void Show()
        {
            base.Show();
            UpdateList();
        }

        private void UpdateList()
        {
            List<CellDataInfo> list;
            Game.GameDataManager.ZhaoPinManager.GetZhaoPinList(out list);
            // The count text is refreshed together with the list each time the list is drawn.
            numText.text = Game.GameDataManager.ZhaoPinManager.GetZhaoPinInfoString();
            scroViewList.UpdateShow(list, false);
        }

        protected override void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
        {
            PeopleInfo p = (PeopleInfo)dataInfo;
            SetText(cell, "text1", PeopleLines(p));
            SetText(cell, "text2", Lines(80, LgManager.GetXueLitName(p.XueLi), 81, p.Age, 82, LgManager.GetSex(p.Sex)));
            // SetButton removes HireClick before adding it, so redraws don't stack listeners.
            SetButton(cell, "btn", LgManager.GetLgById(32), HireClick);
        }

        /// <summary>
        /// Hires the row's candidate; the pool, FuncUI's count and an open department list redraw.
        /// </summary>
        private void HireClick()
        {
            // When ZhaoPin returns false, nothing on screen changes.
            if (Game.GameDataManager.ZhaoPinManager.ZhaoPin((PeopleInfo)SelectedCellData()))
            {
                UpdateList();
                Game.Instance.FuncUI.UpdateZhaoPinNum();
                // DepartmentUI is redrawn only while it is active, so a hidden panel stays hidden.
                if (Game.Instance.DepartmentUI.gameObject.activeSelf)
                {
                    Game.Instance.DepartmentUI.Show();
                }
            }
        }
    }
}
