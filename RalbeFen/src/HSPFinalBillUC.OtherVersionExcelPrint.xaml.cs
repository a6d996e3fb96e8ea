/*
 * Exports the final bill shown on the control to a new, visible Excel worksheet through Office
 * interop. Header text comes from the view model's text boxes, and line items come from its room,
 * investigation, other service, pharmacy and payment lists. Fixed cells hold the hospital name,
 * the bill and registration numbers, and the patient and room details. The charge sections then
 * stack downward, each placed by a row counter carried over from the section above, so each later
 * section's position depends on the lengths of the lists before it. The workbook is left open and
 * unsaved for the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PrivoLia;
using BrivaVio;
using TalleTor.Constants;
using System.Collections;
using TalleTor.Rules;
using FensaLia;



namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPFinalBillUC.xaml
    /// </summary>
    public partial class HSPFinalBillUC : UserControl, ITransaction, HSPPatientCommonProperties
    {

      #region Code for excel

      #region Excel print
      /// <summary>
      /// Needs _viewModel.srhSearch.SelectedRecord to be set, because its bill number is read
      /// without a null check. An empty list still produces its section title and column headers,
      /// just with no data rows.
      /// </summary>
      private void ExcelPrint()
      {
        Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
        // Excel is made visible before the sheet is filled, so the user sees it being written and
        // is left with the window when the method returns.
        excelApp.Visible = true;
        excelApp.Workbooks.Add(1);

        // you can set this as your specific worksheet
        Microsoft.Office.Interop.Excel.Worksheet ws =
            (Microsoft.Office.Interop.Excel.Worksheet)excelApp.ActiveSheet;

        #region Hospital Name
        // Row 1 holds the hospital name from the common master data, filled and bold, merged
        // across A to G, the seven columns every table below uses.
        ws.Cells[1, 1] = _hspPatientViewModel._hspCommonMstData.Name;
        ws.Cells[1, 1].Interior.Color = System.Drawing.Color.PowderBlue;
        ws.Range["A1", "G1"].Merge(Type.Missing);
        ws.Range["A1", "G1"].Font.Bold = true;
        #endregion

        #region Bill Details
        ws.Cells[2, 1] = "BILL NO : " + _viewModel.srhSearch.SelectedRecord.vchBillNo;
        ws.Range["A2", "C2"].Merge(Type.Missing);
        ws.Range["A2", "C2"].Font.Bold = true;

        ws.Cells[2, 4] = "REGISTRATION NO : " + _viewModel.txtPHRegistrationNo.Text;
        ws.Range["D:F:H"].ColumnWidth = 23;
        ws.Range["D2", "F2"].Merge(Type.Missing);
        ws.Range["D2", "F2"].Font.Bold = true;
        #endregion

        #region Room and Pateint Details
        // Rows 3 to 5 stay empty. Patient details go down column D and room details down column G
        // in rows 6 to 10, each as a label plus the text box value.
        ws.Cells[6, 4] = "PATIENT NAME : " + _viewModel.txtPHPatientName.Text;
        ws.Cells[7, 4] = "ARRIVED DATE : " + _viewModel.txtArriveDate.Text;
        ws.Cells[8, 4] = "PATIENT AGE : " + _viewModel.txtPHAge.Text;
        ws.Cells[9, 4] = "PATIENT TYPE : " + _viewModel.cmbPatientType.Text;
        ws.Cells[10, 4] = "COMPANY NAME : " + _viewModel.txtPHCompany.Text;

        ws.Cells[6, 7] = "ROOM NO : " + _viewModel.txtPHRoomNo.Text;
        ws.Cells[7, 7] = "ROOM TYPE : " + _viewModel.txtPHRoomType.Text;
        ws.Cells[8, 7] = "BED : " + _viewModel.txtPHBedNo.Text;
        ws.Cells[9, 7] = "TARIFF CODE : " + _viewModel.txtPHTariffCode.Text;
        ws.Cells[10, 7] = "PAYMENT : " + _viewModel.cmbPHPayment.Text;
        // AutoFit sizes all columns to the content written so far; the later width of 20 for
        // column F holds unless the payment section's AutoFit runs.
        ws.Columns.AutoFit();
        ws.Rows.AutoFit();
        #endregion

        #region ROOM CHARGE

        ws.Cells[12, 1] = "ROOM CHARGES";
        ws.Cells[12, 1].Font.Bold = true;
        ws.Cells[13, 1] = "NET ROOM CHARGE :" + _viewModel.txtNetRoomCharge.Text;
        ws.Cells[13, 1].Font.Bold = true;
        ws.Range["A12", "A13"].Merge(Type.Missing);

        ws.Cells[15, 1] = ("ROOM DATE");
        ws.Cells[15, 2] = ("ROOM ENTRY TIME");
        ws.Cells[15, 3] = ("ROOM DISCHARGE TIME");
        ws.Cells[15, 4] = ("ROOM TYPE");
        ws.Cells[15, 5] = ("NO OF DAYS");
        ws.Cells[15, 6] = ("NURSE CHARGE");
        ws.Cells[15, 6].ColumnWidth = 20;
        ws.Cells[15, 7] = ("AMOUNT");
        ws.Cells[15, 1].Font.Bold = true;
        ws.Cells[15, 2].Font.Bold = true;
        ws.Cells[15, 3].Font.Bold = true;
        ws.Cells[15, 4].Font.Bold = true;
        ws.Cells[15, 5].Font.Bold = true;
        ws.Cells[15, 6].Font.Bold = true;
        ws.Cells[15, 7].Font.Bold = true;

        // Room data starts right under header row 15; after the loop iRow is the first row past
        // the last room, e.g. 19 for three rooms.
        int iRow = 16;

        foreach (var seletedItem in _viewModel._roomChargeslist)
        {
          ws.Cells[iRow, 1] = seletedItem.RoomDate;
          ws.Cells[iRow, 2] = seletedItem.RoomEntryTime;
          ws.Cells[iRow, 3] = seletedItem.RoomDischargeTime;
          ws.Cells[iRow, 4] = seletedItem.Roomtype.strName;
          ws.Cells[iRow, 5] = seletedItem.NoOfDays;
          ws.Cells[iRow, 6] = seletedItem.NurseCharge;
          // The AMOUNT column of a room row takes MiscCharge, and room values are written as they
          // come rather than rounded like the later sections.
          ws.Cells[iRow, 7] = seletedItem.MiscCharge;
          iRow++;
        }
        // These merge addresses follow iRow, so they move with the sections as the list lengths
        // change. With no room rows, iRow is 16 and the investigation title falls on row 18.
        ws.Range["D" + iRow, "G" + iRow].Merge(Type.Missing);

        #endregion

        #region INVESTIGATION CHARGE

        // Every following section uses the same offsets from its base row: title at +2, net total
        // at +3, column headers at +5 and data from +6.
        ws.Cells[iRow + 2, 1] = "INVESTIGATION CHARGES";
        ws.Cells[iRow + 2, 1].Font.Bold = true;
        ws.Cells[iRow + 3, 1] = "NET INVESTIGATION CHARGE :" + _viewModel.txtNetInvCharge.Text;
        ws.Cells[iRow + 3, 1].Font.Bold = true;
        ws.Range["A" + (iRow + 2), "A" + (iRow + 3)].Merge(Type.Missing);

        ws.Cells[iRow + 5, 1] = ("INVESTIGATION DATE");
        ws.Cells[iRow + 5, 2] = ("TEST TYPE");
        ws.Cells[iRow + 5, 3] = ("TEST DESCRIPTION");
        ws.Cells[iRow + 5, 4] = ("TIME");
        ws.Cells[iRow + 5, 5] = ("AMOUNT");
        ws.Cells[iRow + 5, 6] = ("DISCOUNT");
        ws.Cells[iRow + 5, 7] = ("REFUND");
        ws.Cells[iRow + 5, 1].Font.Bold = true;
        ws.Cells[iRow + 5, 2].Font.Bold = true;
        ws.Cells[iRow + 5, 3].Font.Bold = true;
        ws.Cells[iRow + 5, 4].Font.Bold = true;
        ws.Cells[iRow + 5, 5].Font.Bold = true;
        ws.Cells[iRow + 5, 6].Font.Bold = true;
        ws.Cells[iRow + 5, 7].Font.Bold = true;

        // iRow1 copies iRow so the loop can move down one row per investigation while iRow keeps
        // this section's base.
        int iRow1 = iRow;
        foreach (var seletedItem in _viewModel._investigationslist)
        {
          ws.Cells[iRow1 + 6, 1] = seletedItem.InvestigationDate;
          ws.Cells[iRow1 + 6, 2] = seletedItem.InvType;
          ws.Cells[iRow1 + 6, 3] = seletedItem.TestDesc;
          ws.Cells[iRow1 + 6, 4] = seletedItem.InvTime;
          // Amounts are rounded to two places and written as strings formatted with "F", whose
          // decimal digit count comes from the current culture.
          ws.Cells[iRow1 + 6, 5] = Math.Round(seletedItem.InvAmount, 2).ToString("F");
          ws.Cells[iRow1 + 6, 6] = Math.Round(seletedItem.DiscountAmount, 2).ToString("F");
          ws.Cells[iRow1 + 6, 7] = Math.Round(seletedItem.RefundAmount, 2).ToString("F");
          iRow1++;
        }
        // Adding 4 turns iRow1 into the base of the next section, whose title at +2 falls on the
        // row right after the last data row. Example: iRow 16 and two investigations give headers
        // on row 21, data on 22 and 23, iRow1 = 16 + 2 + 4 = 22, and the other services title on
        // row 24.
        iRow1 = iRow1 + 4;

        #endregion

        #region OTHER SERVICE CHARGE

        ws.Cells[iRow1 + 2, 1] = "OTHER SERVICE CHARGES";
        ws.Cells[iRow1 + 2, 1].Font.Bold = true;
        ws.Cells[iRow1 + 3, 1] = "NET OTHER SERVICE CHARGE :" + _viewModel.txtNetSrvCharge.Text;
        ws.Cells[iRow1 + 3, 1].Font.Bold = true;
        ws.Range["A" + (iRow1 + 2), "A" + (iRow1 + 3)].Merge(Type.Missing);

        ws.Cells[iRow1 + 5, 1] = ("SERVICES DATE");
        ws.Cells[iRow1 + 5, 2] = ("SERVICES TYPE");
        ws.Cells[iRow1 + 5, 3] = ("SERVICES DESCRIPTION");
        ws.Cells[iRow1 + 5, 4] = ("TIME");
        ws.Cells[iRow1 + 5, 5] = ("AMOUNT");
        ws.Cells[iRow1 + 5, 6] = ("DISCOUNT");
        ws.Cells[iRow1 + 5, 7] = ("REFUND");
        ws.Cells[iRow1 + 5, 1].Font.Bold = true;
        ws.Cells[iRow1 + 5, 2].Font.Bold = true;
        ws.Cells[iRow1 + 5, 3].Font.Bold = true;
        ws.Cells[iRow1 + 5, 4].Font.Bold = true;
        ws.Cells[iRow1 + 5, 5].Font.Bold = true;
        ws.Cells[iRow1 + 5, 6].Font.Bold = true;
        ws.Cells[iRow1 + 5, 7].Font.Bold = true;

        int iRow2 = iRow1;
        foreach (var seletedItem in _viewModel._servicesslist)
        {
          ws.Cells[iRow2 + 6, 1] = seletedItem.OtherServicesDate;
          ws.Cells[iRow2 + 6, 2] = seletedItem.Services.Name;
          ws.Cells[iRow2 + 6, 3] = seletedItem.Description;
          ws.Cells[iRow2 + 6, 4] = seletedItem.OtherServicesTime;
          ws.Cells[iRow2 + 6, 5] = Math.Round(seletedItem.Amount, 2).ToString("F");
          ws.Cells[iRow2 + 6, 6] = Math.Round(seletedItem.DiscountAmount, 2).ToString("F");
          ws.Cells[iRow2 + 6, 7] = Math.Round(seletedItem.RefundAmount, 2).ToString("F");
          iRow2++;
        }
        // Same step as for investigations: the pharmacy title lands directly below the last
        // service row, or below the header row when the list is empty.
        iRow2 = iRow2 + 4;

        #endregion

        #region PHARMACY CHARGE

        ws.Cells[iRow2 + 2, 1] = "PHARMACY CHARGES";
        ws.Cells[iRow2 + 2, 1].Font.Bold = true;
        ws.Cells[iRow2 + 3, 1] = "NET PHARMACY CHARGE :" + _viewModel.txtNetPharm.Text;
        ws.Cells[iRow2 + 3, 1].Font.Bold = true;
        ws.Range["A" + (iRow2 + 2), "A" + (iRow2 + 3)].Merge(Type.Missing);

        ws.Cells[iRow2 + 5, 1] = ("INVOICE DATE");
        ws.Cells[iRow2 + 5, 2] = ("INVOICE NO");
        ws.Cells[iRow2 + 5, 3] = ("INVOICE TIME");
        ws.Cells[iRow2 + 5, 4] = ("INVOICE DETAILS");
        ws.Cells[iRow2 + 5, 5] = ("AMOUNT");
        ws.Cells[iRow2 + 5, 6] = ("DISCOUNT");
        ws.Cells[iRow2 + 5, 7] = ("REFUND");
        ws.Cells[iRow2 + 5, 1].Font.Bold = true;
        ws.Cells[iRow2 + 5, 2].Font.Bold = true;
        ws.Cells[iRow2 + 5, 3].Font.Bold = true;
        ws.Cells[iRow2 + 5, 4].Font.Bold = true;
        ws.Cells[iRow2 + 5, 5].Font.Bold = true;
        ws.Cells[iRow2 + 5, 6].Font.Bold = true;
        ws.Cells[iRow2 + 5, 7].Font.Bold = true;

        int iRow3 = iRow2;
        foreach (var seletedItem in _viewModel._pharmacyslist)
        {
          ws.Cells[iRow3 + 6, 1] = seletedItem.InvDate;
          ws.Cells[iRow3 + 6, 2] = seletedItem.InvNo;
          ws.Cells[iRow3 + 6, 3] = seletedItem.InvTime;
          ws.Cells[iRow3 + 6, 4] = seletedItem.InvDetail;
          ws.Cells[iRow3 + 6, 5] = Math.Round(seletedItem.InvValue, 2).ToString("F");
          ws.Cells[iRow3 + 6, 6] = Math.Round(seletedItem.DiscountAmount, 2).ToString("F");
          ws.Cells[iRow3 + 6, 7] = Math.Round(seletedItem.RefundAmount, 2).ToString("F");
          iRow3++;
        }
        iRow3 = iRow3 + 4;

        #endregion

        ws.Cells[iRow3 + 2, 1] = "GRAND TOTAL:" + _viewModel.txtGrandTotal.Text;
        ws.Cells[iRow3 + 2, 1].Font.Bold = true;

        // Payments of type None are left out. The query is deferred, so Count() and the foreach
        // below each evaluate it over the list.
        IEnumerable<PaymentDetails> paymentDetails = _viewModel._paymentslist.Where(x => x.PaymentType != PaymentType.None);
        // Moving the base by 6 leaves the rows between the grand total (old base +2) and the
        // payment title (old base +7) empty.
        iRow3 = iRow3 + 6;
        // If every payment is None, the sheet ends at the grand total and no payment table is
        // written.
        if (paymentDetails.Count() > 0)
        {
          ws.Cells[iRow3 + 1, 1] = "PAYMENT";
          ws.Columns.AutoFit();
          ws.Cells[iRow3 + 1, 1].Font.Bold = true;
          ws.Cells[iRow3 + 2, 1] = "PAYMENT TYPE";
          ws.Cells[iRow3 + 2, 2] = "DESCRIPTION";
          ws.Cells[iRow3 + 2, 3] = "AMOUNT";
          ws.Cells[iRow3 + 2, 1].Font.Bold = true;
          ws.Cells[iRow3 + 2, 2].Font.Bold = true;
          ws.Cells[iRow3 + 2, 3].Font.Bold = true;

          // iRow4 starts at the payment header row and advances after each write, so payments fill
          // consecutive rows beneath it.
          int iRow4 = iRow3 + 2;
          foreach (var seletedItem in paymentDetails)
          {
            ws.Cells[iRow4 + 1, 1] = seletedItem.PaymentType;
            ws.Cells[iRow4 + 1, 2] = seletedItem.CreditCardNo;
            ws.Cells[iRow4 + 1, 3] = Math.Round(seletedItem.Amount, 2).ToString("F");
            iRow4 = iRow4 + 1;
          }
        }
          
      }
      #endregion

      #endregion

    }
}
