/*
 * Wraps each report string from GameDataManager in a StringInfo row. The order is newest first,
 * because AddReport inserts at the front.
 */
using System.Collections.Generic;

namespace GameUI
{
    /// <summary>
    /// The reports, newest first.
    /// </summary>
    public class ReportUI : ScroViewPanel
    {
        public override void Show()
        {
            base.Show();
            // The list is rebuilt on each Show, so reports added while the panel is open appear
            // the next time it is shown.
            List<CellDataInfo> list = new List<CellDataInfo>();
            foreach (string report in Game.GameDataManager.GetReportList())
            {
                StringInfo info = new StringInfo();
                info.str1 = report;
                list.Add(info);
            }
            scroViewList.UpdateShow(list, true);
        }

        protected override void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
        {
            SetText(cell, "text1", ((StringInfo)dataInfo).str1);
        }
    }
}
