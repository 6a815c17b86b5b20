/*
 * Builds the monthly settlement list shown in a three-column scroll view. InitDataList walks the
 * open departments and then the open rooms, adding one row per entry and summing pay, income and
 * wages. It places separator and total rows between the sections and ends with a tax row read from
 * shuiShou. The list is rebuilt on every Show, so shuiShou must be set before Show for the current
 * value to appear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class MonthSettleUI : MonoBehaviour , IUIManager
    {
        private ScroViewList scroViewList = null;
        /// <summary>
        /// The tax amount for the last row. It is read only when Show rebuilds the list.
        /// </summary>
        public long shuiShou = 0;
        public void Init()
        {
            scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
            scroViewList.InitInfo();
            scroViewList.onUpdateDelegate = OnUpdateCellInfo;
            Hide();
        }

        private void OnUpdateCellInfo(ScroViewCell cell,CellDataInfo dataInfo)
        {
            // Cast without a check, so every entry must be a StringInfo. Each column gets one
            // string, which may span two lines.
            StringInfo stringInfo = (StringInfo)dataInfo;
            Text text1 = cell.transform.Find("text1").GetComponent<Text>();
            Text text2 = cell.transform.Find("text2").GetComponent<Text>();
            Text text3 = cell.transform.Find("text3").GetComponent<Text>();

            text1.text = stringInfo.str1;
            text2.text = stringInfo.str2;
            text3.text = stringInfo.str3;
        }

        public void Show()
        {
            transform.gameObject.SetActive(true);

            // Rebuilt each time the panel opens, so the figures are current as of that moment.
            UpdateList();

            transform.SetAsLastSibling();
        }

        private void UpdateList()
        {
            List<CellDataInfo> list = new List<CellDataInfo>();
            InitDataList(list);
            scroViewList.UpdateShow(list,true);
        }
        private void InitDataList(List<CellDataInfo> list)
        {
            // A two-argument format, a label and a value, used for every labeled entry below.
            string infoStr = LgManager.GetLgById(46);
            long tempDepPay = 0;
            long tempDepIncome = 0;
            long tempDepWages = 0;
            List<CellDataInfo> deplist;
            Game.GameDataManager.GetDepartmentList(out deplist);
            foreach (CellDataInfo cellDataInfo in deplist)
            {
                DepInfo info = (DepInfo)cellDataInfo;
                // Closed departments are skipped and add nothing to the totals.
                if (info.IsOpen == false)
                {
                    continue;
                }
                long depPay = info.MonthPay;
                long depIncome = info.MonthIncome;
                long depWages = info.GetMonthTotalWages();
                // Totals are kept as long, matching the long per-department amounts.
                tempDepPay += depPay;
                tempDepIncome += depIncome;
                tempDepWages += depWages;
                
                string str1 = string.Format(infoStr,LgManager.GetLgById(3),info.GetName());
                string str2 = string.Format(infoStr ,LgManager.GetLgById(45),info.Level);

                string str3 = string.Format(infoStr , LgManager.GetLgById(94),LgManager.GetMoneyStr(depPay));
                string str4 = string.Format(infoStr , LgManager.GetLgById(95),LgManager.GetMoneyStr(depIncome));

                string str5 = string.Format(infoStr , LgManager.GetLgById(6),LgManager.GetMoneyStr(depWages));
                string str6 = string.Format(infoStr , LgManager.GetLgById(5),info.PeopleCount());

                StringInfo strinfo = new StringInfo();
                // Column 1 holds name over level, column 2 pay over income, and column 3 wages
                // over staff count.
                strinfo.str1 = string.Format("{0}\n{1}",str1,str2);
                strinfo.str2 = string.Format("{0}\n{1}",str3,str4);
                strinfo.str3 = string.Format("{0}\n{1}",str5,str6);
                
                list.Add(strinfo);
            }

            // Separator rows put this text only in the middle column and leave the other two
            // empty.
            string separatorStr = "++++++++++\n++++++++++";
            StringInfo stringInfo0 = new StringInfo();
            stringInfo0.str1 = string.Empty;
            stringInfo0.str2 = separatorStr;
            stringInfo0.str3 = string.Empty;
            list.Add(stringInfo0);
            
            string depStr1 = string.Format(infoStr,LgManager.GetLgById(96),LgManager.GetMoneyStr(tempDepPay));
            string depStr2 = string.Format(infoStr,LgManager.GetLgById(97),LgManager.GetMoneyStr(tempDepIncome));
            string depStr3 = string.Format(infoStr,LgManager.GetLgById(98),LgManager.GetMoneyStr(tempDepWages));
            StringInfo stringInfo1 = new StringInfo();
            // The department totals row puts all three sums in the first column, pay and income on
            // one line and wages on the next.
            stringInfo1.str1 = string.Format("#{0}     {1}\n#{2}" , depStr1,depStr2,depStr3);
            stringInfo1.str2 = string.Empty;
            stringInfo1.str3 = string.Empty;
            list.Add(stringInfo1);

            // 换行
            StringInfo stringInfo2 = new StringInfo();
            stringInfo2.str1 = string.Empty;
            stringInfo2.str2 = separatorStr;
            stringInfo2.str3 = string.Empty;
            list.Add(stringInfo2);

            long tempRoomPay = 0;
            long tempRoomIncome = 0;
            List<CellDataInfo> roomlist;
            Game.GameDataManager.GetRoomList(out roomlist);
            foreach (CellDataInfo cellDataInfo in roomlist)
            {
                RoomInfo info = (RoomInfo)cellDataInfo;
                // Closed rooms are skipped and add nothing to the room totals.
                if (info.IsOpen == false)
                {
                    continue;
                }
                long roomPay = info.MonthPay;
                long roomIncome = info.MonthIncome;
                tempRoomPay += roomPay;
                tempRoomIncome += roomIncome;
                
                string str1 = string.Format(infoStr,LgManager.GetLgById(0),info.GetName());
                string str2 = string.Format(infoStr ,LgManager.GetLgById(45),info.Level);

                string str3 = string.Format(infoStr , LgManager.GetLgById(94),LgManager.GetMoneyStr(roomPay));
                string str4 = string.Format(infoStr , LgManager.GetLgById(95),LgManager.GetMoneyStr(roomIncome));

                string str5 = string.Format(infoStr , LgManager.GetLgById(1),info.RoomCount);
                string str6 = string.Format(infoStr , LgManager.GetLgById(2),LgManager.GetMoneyStr(info.Price));

                StringInfo strinfo = new StringInfo();
                strinfo.str1 = string.Format("{0}\n{1}",str1,str2);
                strinfo.str2 = string.Format("{0}\n{1}",str3,str4);
                // Unlike the department rows, column 3 puts price above room count.
                strinfo.str3 = string.Format("{0}\n{1}",str6,str5);
                
                list.Add(strinfo);
            }
            // 换行
            StringInfo stringInfo5 = new StringInfo();
            stringInfo5.str1 = string.Empty;
            stringInfo5.str2 = separatorStr;
            stringInfo5.str3 = string.Empty;
            list.Add(stringInfo5);

            string roomStr1 = string.Format(infoStr,LgManager.GetLgById(99),LgManager.GetMoneyStr(tempRoomPay));
            string roomStr2 = string.Format(infoStr,LgManager.GetLgById(100),LgManager.GetMoneyStr(tempRoomIncome));
            StringInfo stringInfo3 = new StringInfo();
            // The room totals row holds pay over income in the first column.
            stringInfo3.str1 = string.Format("#{0}\n#{1}" , roomStr1,roomStr2);
            stringInfo3.str2 = string.Empty;
            stringInfo3.str3 = string.Empty;
            list.Add(stringInfo3);


            // 换行
            StringInfo stringInfo4 = new StringInfo();
            stringInfo4.str1 = string.Empty;
            stringInfo4.str2 = separatorStr;
            stringInfo4.str3 = string.Empty;
            list.Add(stringInfo4);
            //税收

            string shuishouStr = LgManager.GetLgById(252);
            string shuishouStr2 = string.Format(infoStr,LgManager.GetLgById(251),LgManager.GetMoneyStr(shuiShou));

            StringInfo stringInfo6 = new StringInfo();
            // The tax row shows the localized heading over the shuiShou amount.
            stringInfo6.str1 = string.Format("#{0}\n#{1}" , shuishouStr,shuishouStr2);
            stringInfo6.str2 = string.Empty;
            stringInfo6.str3 = string.Empty;
            list.Add(stringInfo6);
        }
        public void Hide()
        {
            transform.gameObject.SetActive(false);
        }
        public void BackClick()
        {
            Hide();
        }
    }
}
