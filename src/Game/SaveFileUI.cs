/*
 * Five slot files under persistentDataPath, each shown as a FileInfo row read from the file's
 * hotel element. Each row's button saves the current game to that slot or loads it, depending on
 * the SaveType passed to Show, and the existing slot with the latest saved ticks is marked. Saving
 * writes GameDataManager.Save's whole text; loading parses the file, hands its root to
 * GameDataManager.Open, and enters the game paused.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace GameUI
{
    /// <summary>
    /// Five save slots, save&lt;Index&gt;.xml under Application.persistentDataPath; each row's
    /// button "btn" saves or loads by the type shown.
    /// </summary>
    public class SaveFileUI : ScroViewPanel
    {
        /// <summary>
        /// Slot indexes run from 0 to 4; for example, index 2 is save2.xml.
        /// </summary>
        private const int slotCount = 5;
        /// <summary>
        /// Set by Show(SaveType), so the same rows serve both saving and loading.
        /// </summary>
        private SaveType saveType = SaveType.saveFile;

        public void Show(SaveType type)
        {
            saveType = type;
            Show();
            UpdateList();
        }

        public static string GetPath(int index)
        {
            return System.IO.Path.Combine(Application.persistentDataPath, string.Format("save{0}.xml", index));
        }

        /// <summary>
        /// The slot's summary, read from the hotel element that Save writes first.
        /// </summary>
        private static FileInfo ReadFileInfo(int index)
        {
            FileInfo info = new FileInfo();
            info.Index = index;
            // A missing file gives an empty row, and its other fields keep their defaults.
            info.IsNull = !System.IO.File.Exists(GetPath(index));
            if (info.IsNull == false)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(GetPath(index));
                // The hotel element is expected under the root, as GameDataManager.Save writes it.
                // A missing element or attribute throws while the list is being built.
                XmlElement hotelElm = (XmlElement)doc.DocumentElement.SelectSingleNode("hotel");
                info.hotleName = hotelElm.GetAttribute("name");
                info.lvl = int.Parse(hotelElm.GetAttribute("level"));
                info.money = long.Parse(hotelElm.GetAttribute("money"));
                info.shengwang = int.Parse(hotelElm.GetAttribute("shengwang"));
                info.day = int.Parse(hotelElm.GetAttribute("day"));
                info.time = hotelElm.GetAttribute("time");
                // This holds DateTime.Now.Ticks from the moment of saving, and it only serves to
                // pick the newest slot.
                info.timeLong = long.Parse(hotelElm.GetAttribute("timelong"));
            }
            return info;
        }

        private void UpdateList()
        {
            List<CellDataInfo> list = new List<CellDataInfo>();
            FileInfo newest = null;
            for (int i = 0; i < slotCount; ++i)
            {
                FileInfo info = ReadFileInfo(i);
                // The strict < keeps the earlier slot when ticks are equal. For example, if slot 1
                // has 100 and slot 3 has 200, slot 3 is marked.
                if (info.IsNull == false && (newest == null || newest.timeLong < info.timeLong))
                {
                    newest = info;
                }
                list.Add(info);
            }
            // When no slot file exists, no row is marked.
            if (newest != null)
            {
                newest.isNew = true;
            }
            scroViewList.UpdateShow(list, false);
        }

        protected override void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
        {
            FileInfo info = (FileInfo)dataInfo;
            string str = LgManager.GetLgById(315);
            if (info.IsNull == false)
            {
                // The first line is the name, text 20 and text 316 if the slot is newest; then
                // come the level and money, then the day count in text 328 and the saved time.
                str = string.Format("{0}{1}{2}\n{3}\n{4}", info.hotleName, LgManager.GetLgById(20), info.isNew ? LgManager.GetLgById(316) : string.Empty,
                                    Lines(21, LgManager.GetHotelLvlStr(info.lvl), 19, LgManager.GetMoneyStr(info.money)),
                                    string.Format(LgManager.GetLgById(328), info.day) + "  " + Lines(327, info.time));
            }
            SetText(cell, "text1", str);
            // The label is text 313 when saving and 314 when loading; SlotClick reads saveType
            // when the button is clicked.
            SetButton(cell, "btn", LgManager.GetLgById(saveType == SaveType.saveFile ? 313 : 314), SlotClick);
        }

        /// <summary>
        /// Saves the whole game to the slot, or reads the slot and enters that game paused.
        /// </summary>
        private void SlotClick()
        {
            FileInfo info = (FileInfo)SelectedCellData();
            if (saveType == SaveType.saveFile)
            {
                // WriteAllText replaces any earlier file in the slot, and the redraw moves the
                // newest mark to this slot.
                System.IO.File.WriteAllText(GetPath(info.Index), Game.GameDataManager.Save());
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(318), LogType.LogType_good);
                UpdateList();
            }
            else if (info.IsNull)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(317), LogType.LogType_error);
            }
            else
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(GetPath(info.Index));
                // The data is replaced before EnterGame(true), so the loaded game opens paused.
                Game.GameDataManager.Open(doc.DocumentElement);
                Hide();
                Game.Instance.EnterGame(true);
            }
        }
    }
}
