/*
 * Lists every achievement from ChengJiuManager's copied list, and OnUpdateCellInfo draws each
 * row's name, description, progress and state.
 */
using System.Collections.Generic;

namespace GameUI
{
    /// <summary>
    /// Every achievement with its progress and whether it is finished.
    /// </summary>
    public class ChengJiuUI : ScroViewPanel
    {
        public override void Show()
        {
            base.Show();
            List<CellDataInfo> list;
            Game.GameDataManager.ChengJiuM.GetChengJiuList(out list);
            scroViewList.UpdateShow(list, true);
        }

        protected override void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
        {
            ChengJiuInfo info = (ChengJiuInfo)dataInfo;
            long curValue = info.GetCurValue();
            // Finished achievements use text 323 and the others use 324. With GetCurValue 3 and
            // MaxValue 5, text2 reads "3 / 5" under label 325, followed by the state.
            string state = LgManager.GetLgById(info.IsFinish ? 323 : 324);
            SetText(cell, "text1", string.Format("{0}\n{1}", info.GetName(), info.GetDes()));
            SetText(cell, "text2", Lines(325, string.Format("{0} / {1}", curValue, info.MaxValue)) + "\n" + state);
        }
    }
}
