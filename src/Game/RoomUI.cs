/*
 * Lists the rooms from GameDataManager's copy of its room list, with each type's figures and an
 * open button for closed types. OpenClick takes the clicked row through SelectedCellData, pays its
 * GetOpenCost through DeductMoney, and redraws the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// Every room type with its figures; a closed type has a button "btn" that opens it for its
    /// cost.
    /// </summary>
    public class RoomUI : ScroViewPanel
    {
        public override void Show()
        {
            base.Show();
            UpdateList();
        }

        private void UpdateList()
        {
            List<CellDataInfo> list;
            Game.GameDataManager.GetRoomList(out list);
            scroViewList.UpdateShow(list, false);
        }

        protected override void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
        {
            RoomInfo room = (RoomInfo)dataInfo;
            string state = LgManager.GetLgById(room.IsOpen ? 326 : 329);
            // The state line is text 326 for an open room and 329 for a closed one.
            SetText(cell, "text1", Lines(0, room.GetName(), 45, room.Level, 1, room.RoomCount, 2, LgManager.GetMoneyStr(room.Price)) + "\n" + state);
            SetText(cell, "text2", Lines(94, LgManager.GetMoneyStr(room.MonthPay), 95, LgManager.GetMoneyStr(room.MonthIncome)));
            string label = string.Format("{0} {1}", LgManager.GetLgById(326), LgManager.GetMoneyStr(room.GetOpenCost()));
            // The listener is rewired on every draw; the button is visible only while the room is
            // closed.
            SetButton(cell, "btn", label, OpenClick).gameObject.SetActive(!room.IsOpen);
        }

        private void OpenClick()
        {
            RoomInfo room = (RoomInfo)SelectedCellData();
            // DeductMoney takes nothing when the money is short, so the room stays closed and
            // error text 69 shows.
            if (Game.GameDataManager.DeductMoney(room.GetOpenCost()))
            {
                // The row holds the same RoomInfo object as GameDataManager's room list, so this
                // opens the game's room itself.
                room.IsOpen = true;
                string msg = string.Format(LgManager.GetLgById(319), room.GetName());
                Game.GameDataManager.AddReport(msg);
                Game.Instance.LogTextUI.Show(msg, LogType.LogType_good);
                UpdateList();
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            }
        }
    }
}
