/*
 * Saves material return transactions, either as one voucher entered on screen or as several
 * vouchers built from imported grid rows. TransSaveProcess picks the path from _headerData.Import.
 * Both paths build save XML with GetXElementForSave and send it to the USP_MTRes stored procedure.
 * The reply is parsed into the shared voucherNo field, and LastVNo and _fmData are updated from
 * it. When RMA is enabled, the barcode checks send row barcodes or RMA serials to USP_Barcode,
 * compare the returned quantities with each row, and block the save if any row falls short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Resources;
using System.Xml.Linq;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;

using PrivoLia.TransactionsModel;

using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;

using GarlaRex.Helpers;
using GarlaRex;

using RalbeFen.Helpers;
using RalbeFen.Reports;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReturnsUC.xaml
    /// </summary>
    public partial class MaterialReturnsUC : UserControl, ITransaction
    {
        #region Save / SaveMechanism

        /// <summary>
        /// Returns 1 when the chosen path saved and 0 otherwise; an Import value other than 0 or 1
        /// runs neither path and returns 0.
        /// </summary>
        private int TransSaveProcess()
        {
            //Final EditEndingProcess - DataGrid
            dgBodyRowEditEndingProcess(dgBody, null);

            int isSaved = 0;

            // Import 0 is the single-voucher path: validation, barcode check and one stored
            // procedure call.
            if (_viewModel._headerData.Import == 0)
            {
                // Convert.ToInt32 on a bool gives 1 for true and 0 for false.
                isSaved = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._headerData.Import == 1)
            {
                // In the import path nothing is removed or saved unless the header, body and
                // duplicate-product checks all pass.
                if (ImportValidation())
                {
                    isSaved = Convert.ToInt32(ImportSaveProcess(false));

                    // LastVNo holds the number of the last group saved by
                    // SavingTransactionsProcess, so with several groups only the final voucher
                    // number is shown; the per-group saves show no message, and this one message
                    // covers them all.
                    if (isSaved > 0)
                    {
                        //VoucherNo Display
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        msh.MessageBox(MessageType.Information, "Transactions saved successfully.");
                    }
                }
            }

            return isSaved;
        }

        /// <summary>
        /// Saves only after ValidTransaction and the barcode check both pass; returns whether the
        /// stored procedure reply parsed as a number.
        /// </summary>
        private bool SaveMechanism()
        {
            bool isSaved = false;

            if (ValidTransaction())
            {
                if (OnSaveBarcodeValidation())
                {
                    // The transaction id is one above the value returned for the header branch,
                    // and is set just before the save XML is built.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                    XElement _xelemet = GetXElementForSave();

                    //Executing SQL Query
                    string result = dch.GetResultFromDataBase(SPName.USP_MTRes.ToString(), _xelemet, TransType.MReturnsRaw.ToString());


                    // Success means the reply parsed as an integer. A non-numeric reply goes to
                    // the warning below. A numeric reply of zero or less counts as saved but skips
                    // the message, the voucher display, the _fmData update and the SMS.
                    isSaved = Int32.TryParse(result, out voucherNo);

                    if (isSaved)
                    {
                        if (voucherNo > 0)
                        {
                            // The number is combined with _voucherSeries through
                            // GetVoucherSeriesNoWithCharacter, and the result is what the message
                            // and the display show.
                            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                            msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);

                            //VoucherNo Display
                            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                            //Primary Menu DataGrid last Voucher series and VoucherNo updating for Report use
                            _fmData.LastVoucherSeries = _voucherSeries;
                            // _fmData keeps the series and the plain number as separate values,
                            // not the combined LastVNo string.
                            _fmData.LastVoucherNo = voucherNo;

                            //SMS Sending
                            if (sendSMS)
                            {
                                // SMS is sent only when sendSMS is set and a positive voucher
                                // number came back, after the success message and display.
                                SMSHelper sh = new SMSHelper();
                                sh.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                            }
                        }
                    }
                    else
                    {
                        // Reached when the stored procedure reply is not an integer; nothing else
                        // is updated.
                        msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                    }
                }
            }

            return isSaved;
        }

        /// <summary>
        /// Returns true at once when RMA is off. Row-wise barcode modes go to the multiple-barcode
        /// check. Otherwise each qualifying row's LineInfo is checked as one barcode against the
        /// quantity still available.
        /// </summary>
        private bool OnSaveBarcodeValidation()
        {
            List<CheckBarcodeExistsData> _exists = new List<CheckBarcodeExistsData>();


            if (LoginUserOptions.EnableRMA)
            {
                // If either row-wise mode is on, rows carry their barcodes in RMADataSource rather
                // than LineInfo, so the other method handles them.
                if (!LoginUserOptions.EnableRowWiseMultipleBarcodes && !LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    // One request root; each qualifying row adds a BarcodeData child below it.
                    XElement _barcodeParams = new XElement("Barcode");

                    foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                    {
                        // The base unit data is looked up per row here and again in the check
                        // loop, because IsSerialNoProduct decides which rows qualify.
                        MstBaseUnitData _mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                        // A row qualifies only with a non-empty LineInfo and a passing
                        // barcode-type check; the check loop uses the same condition, so it walks
                        // exactly the rows that were sent.
                        if (!string.IsNullOrEmpty(item.LineInfo) && _viewModel.bvh.ValidationForAllBarcodeTypes(_mstBaseUnitData.IsSerialNoProduct))
                        {
                            // The bin comes from the header rather than the row, so every element
                            // in one request carries the same BinId.
                            XElement _elmt = new XElement("BarcodeData",
                                            new XAttribute("Barcode", item.LineInfo),
                                            new XAttribute("ColorId", item.Color.Id),
                                            new XAttribute("SizeId", item.Size.Id),
                                            new XAttribute("PRate", item.PRate),
                                            new XAttribute("SalesRate", item.SalesRate),
                                            new XAttribute("MRP", item.MRP),
                                            new XAttribute("MarginRate", item.MarginPercentage),
                                            new XAttribute("SDiscRate", item.SaleDiscPercentage),
                                            new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                                            new XAttribute("ExpiryDate", item.ExpiryDateAsyyyyMMdd),
                                            new XAttribute("StyleNo", item.StyleNo),
                                            new XAttribute("ProductId", item.Product.Id));

                            _barcodeParams.Add(_elmt);
                        }
                    }

                    // No qualifying rows means nothing to check, so the save goes ahead.
                    if (_barcodeParams.HasElements)
                    {
                        string result = dch.GetResultFromDataBase(SPName.USP_Barcode.ToString(), _barcodeParams, TransType.CheckBarcodeExists.ToString());

                        // An empty reply, or one without elements, means nothing was found for any
                        // barcode; a single warning covers the whole body and the save stops.
                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement _xel = XElement.Parse(result);

                            if (_xel != null && _xel.HasElements)
                            {
                                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                                {
                                    MstBaseUnitData _mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                                    if (!string.IsNullOrEmpty(item.LineInfo) && _viewModel.bvh.ValidationForAllBarcodeTypes(_mstBaseUnitData.IsSerialNoProduct))
                                    {
                                        List<XElement> _filterData = new List<XElement>();

                                        // With the SM, Garments or Footwear option on, a match
                                        // must also agree on PRate, SalesRate, MRP and the date
                                        // part of the expiry date, not only on identity and bin.
                                        if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                        {
                                            // The barcode is compared case-insensitively through
                                            // ToLower, and the ids are compared as strings against
                                            // the row's ids converted with ToString.
                                            _filterData = _xel.Elements().Where(x => x.Attribute("Barcode").Value.ToLower().Equals(item.LineInfo.ToLower()) &&
                                                                                    x.Attribute("ProductId").Value.Equals(item.Product.Id.ToString()) &&
                                                                                    x.Attribute("ColorId").Value.Equals(item.Color.Id.ToString()) &&
                                                                                    x.Attribute("SizeId").Value.Equals(item.Size.Id.ToString()) &&
                                                                                    x.Attribute("BinId").Value.Equals(_viewModel._headerData.StorageBin.Id.ToString()) &&
                                                                                    Convert.ToDecimal(x.Attribute("PRate").Value).Equals(item.PRate) &&
                                                                                    Convert.ToDecimal(x.Attribute("SalesRate").Value).Equals(item.SalesRate) &&
                                                                                    Convert.ToDecimal(x.Attribute("MRP").Value).Equals(item.MRP) &&
                                                                                    Convert.ToDateTime(x.Attribute("ExpiryDate").Value).Date.Equals(item.ExpiryDate.Date)).ToList();
                                        }
                                        else
                                        {
                                            _filterData = _xel.Elements().Where(x => x.Attribute("Barcode").Value.ToLower().Equals(item.LineInfo.ToLower()) &&
                                                                                    x.Attribute("ProductId").Value.Equals(item.Product.Id.ToString()) &&
                                                                                    x.Attribute("ColorId").Value.Equals(item.Color.Id.ToString()) &&
                                                                                    x.Attribute("SizeId").Value.Equals(item.Size.Id.ToString()) &&
                                                                                    x.Attribute("BinId").Value.Equals(_viewModel._headerData.StorageBin.Id.ToString())).ToList();
                                        }


                                        // Several returned elements can match one row, and their
                                        // Qty values are summed. For example, a row with Qty 5
                                        // matched by elements of Qty 2 and 2 sums to 4, so it is
                                        // flagged with AvailQty 4; a sum of 5 or more passes.
                                        if (_filterData != null && _filterData.Count > 0)
                                        {
                                            if (_filterData.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) >= item.Qty)
                                            {
                                                //Do Nothing
                                            }
                                            else
                                            {
                                                //Warn as this Barcode was not fit for given Qty
                                                CheckBarcodeExistsData _data = new CheckBarcodeExistsData();
                                                _data.Product = item.Product.Name;
                                                _data.Barcode = item.LineInfo;
                                                _data.Qty = item.Qty;
                                                _data.AvailQty = _filterData.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));

                                                _exists.Add(_data);
                                            }
                                        }
                                        else
                                        {
                                            //Warn as this Barcode already sold
                                            CheckBarcodeExistsData _data = new CheckBarcodeExistsData();
                                            // With no matching element at all, the entry leaves
                                            // AvailQty at its default and records only the
                                            // product, barcode and quantity.
                                            _data.Product = item.Product.Name;
                                            _data.Barcode = item.LineInfo;
                                            _data.Qty = item.Qty;

                                            _exists.Add(_data);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Given all barcodes are sold or qty exceeded.");
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Given all barcodes are sold or qty exceeded.");
                            return false;
                        }
                    }
                    else
                        return true;

                    // Any flagged row blocks the whole save; the collected list goes to
                    // BarcodeValidationWindow and nothing is sent to USP_Mtres.
                    if (_exists.Count > 0)
                    {
                        ch.BarcodeValidationWindow(_exists);
                        return false;
                    }
                    else
                        return true;
                }
                else
                {
                    return OnSaveBarcodeValidationForMultipleBarcodes();
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Same flow as OnSaveBarcodeValidation, but each RMA serial in a row's RMADataSource is
        /// sent and checked as its own barcode, instead of the row's LineInfo.
        /// </summary>
        private bool OnSaveBarcodeValidationForMultipleBarcodes()
        {
            List<CheckBarcodeExistsData> _exists = new List<CheckBarcodeExistsData>();


            XElement _barcodeParams = new XElement("Barcode");

            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
            {
                MstBaseUnitData _mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                if (!string.IsNullOrEmpty(item.LineInfo) && _viewModel.bvh.ValidationForAllBarcodeTypes(_mstBaseUnitData.IsSerialNoProduct))
                {
                    // A qualifying row with a null or empty RMADataSource sends nothing, and the
                    // check loop skips it too, so it passes unchecked.
                    if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                    {
                        foreach (RMAData rmaData in item.RMADataSource)
                        {
                            // The element uses the serial as Barcode; every other attribute is
                            // copied from the row and header, so all serials of one row share the
                            // same rates and ids.
                            XElement _elmt = new XElement("BarcodeData",
                                            new XAttribute("Barcode", rmaData.SerialNo),
                                            new XAttribute("ColorId", item.Color.Id),
                                            new XAttribute("SizeId", item.Size.Id),
                                            new XAttribute("PRate", item.PRate),
                                            new XAttribute("SalesRate", item.SalesRate),
                                            new XAttribute("MRP", item.MRP),
                                            new XAttribute("MarginRate", item.MarginPercentage),
                                            new XAttribute("SDiscRate", item.SaleDiscPercentage),
                                            new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                                            new XAttribute("ExpiryDate", item.ExpiryDateAsyyyyMMdd),
                                            new XAttribute("StyleNo", item.StyleNo),
                                            new XAttribute("ProductId", item.Product.Id));

                            _barcodeParams.Add(_elmt);
                        } 
                    }
                }
            }

            // No serials were collected, so there is nothing to check and the save may go ahead.
            if (_barcodeParams.HasElements)
            {
                string result = dch.GetResultFromDataBase(SPName.USP_Barcode.ToString(), _barcodeParams, TransType.CheckBarcodeExists.ToString());

                // An empty reply, or one without elements, stops the save with a single warning.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement _xel = XElement.Parse(result);

                    if (_xel != null && _xel.HasElements)
                    {
                        foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                        {
                            MstBaseUnitData _mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                            if (!string.IsNullOrEmpty(item.LineInfo) && _viewModel.bvh.ValidationForAllBarcodeTypes(_mstBaseUnitData.IsSerialNoProduct))
                            {
                                if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                                {
                                    foreach (RMAData rmaData in item.RMADataSource)
                                    {
                                        List<XElement> _filterData = new List<XElement>();

                                        if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                        {
                                            // The matching rules are the same as in the
                                            // single-barcode check, but the barcode compared is
                                            // the serial instead of LineInfo.
                                            _filterData = _xel.Elements().Where(x => x.Attribute("Barcode").Value.ToLower().Equals(rmaData.SerialNo.ToLower()) &&
                                                                                    x.Attribute("ProductId").Value.Equals(item.Product.Id.ToString()) &&
                                                                                    x.Attribute("ColorId").Value.Equals(item.Color.Id.ToString()) &&
                                                                                    x.Attribute("SizeId").Value.Equals(item.Size.Id.ToString()) &&
                                                                                    x.Attribute("BinId").Value.Equals(_viewModel._headerData.StorageBin.Id.ToString()) &&
                                                                                    Convert.ToDecimal(x.Attribute("PRate").Value).Equals(item.PRate) &&
                                                                                    Convert.ToDecimal(x.Attribute("SalesRate").Value).Equals(item.SalesRate) &&
                                                                                    Convert.ToDecimal(x.Attribute("MRP").Value).Equals(item.MRP) &&
                                                                                    Convert.ToDateTime(x.Attribute("ExpiryDate").Value).Date.Equals(item.ExpiryDate.Date)).ToList();
                                        }
                                        else
                                        {
                                            _filterData = _xel.Elements().Where(x => x.Attribute("Barcode").Value.ToLower().Equals(rmaData.SerialNo.ToLower()) &&
                                                                                    x.Attribute("ProductId").Value.Equals(item.Product.Id.ToString()) &&
                                                                                    x.Attribute("ColorId").Value.Equals(item.Color.Id.ToString()) &&
                                                                                    x.Attribute("SizeId").Value.Equals(item.Size.Id.ToString()) &&
                                                                                    x.Attribute("BinId").Value.Equals(_viewModel._headerData.StorageBin.Id.ToString())).ToList();
                                        }


                                        if (_filterData != null && _filterData.Count > 0)
                                        {
                                            // For a unique row each serial stands for one piece. A
                                            // row with Qty 3 and three serials passes when every
                                            // serial's matched Qty sum is at least 1, whatever the
                                            // row quantity.
                                            if (item.IsUnique.Equals(1))
                                            {
                                                if (_filterData.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) >= 1)
                                                {
                                                    //Do Nothing
                                                }
                                                else
                                                {
                                                    //Warn as this Barcode was not fit for given Qty
                                                    CheckBarcodeExistsData _data = new CheckBarcodeExistsData();
                                                    _data.Product = item.Product.Name;
                                                    // The entry records the row's LineInfo and Qty, not
                                                    // the serial, so a row with two failing serials adds
                                                    // two entries that look alike.
                                                    _data.Barcode = item.LineInfo;
                                                    _data.Qty = item.Qty;
                                                    _data.AvailQty = _filterData.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));

                                                    _exists.Add(_data);
                                                }
                                            }
                                            else
                                            {
                                                // For a non-unique row one serial must cover the
                                                // whole row quantity. For example, Qty 10 with a
                                                // matched sum of 8 is flagged with AvailQty 8.
                                                if (_filterData.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) >= item.Qty)
                                                {
                                                    //Do Nothing
                                                }
                                                else
                                                {
                                                    //Warn as this Barcode was not fit for given Qty
                                                    CheckBarcodeExistsData _data = new CheckBarcodeExistsData();
                                                    _data.Product = item.Product.Name;
                                                    _data.Barcode = item.LineInfo;
                                                    _data.Qty = item.Qty;
                                                    _data.AvailQty = _filterData.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));

                                                    _exists.Add(_data);
                                                }
                                            }

                                        }
                                        else
                                        {
                                            //Warn as this Barcode already sold
                                            CheckBarcodeExistsData _data = new CheckBarcodeExistsData();
                                            // With no match for a serial, an entry without
                                            // AvailQty is added for its row.
                                            _data.Product = item.Product.Name;
                                            _data.Barcode = item.LineInfo;
                                            _data.Qty = item.Qty;

                                            _exists.Add(_data);
                                        } 
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Given all barcodes are sold or qty exceeded.");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Given all barcodes are sold or qty exceeded.");
                    return false;
                }
            }
            else
            {
                return true;
            }

            // Any entry blocks the save and hands the list to BarcodeValidationWindow.
            if (_exists.Count > 0)
            {
                ch.BarcodeValidationWindow(_exists);
                return false;
            }
            else
                return true;
        }

        #endregion

        #region Import Process

        /// <summary>
        /// Runs the header, body and duplicate-product checks in that order, stops at the first
        /// failure and shows that check's message.
        /// </summary>
        private bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    if (_viewModel.DoNotAllowDuplicateProducts())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                        return false;
                    }
                }
                else
                {
                    // ImportBodyValidation may already have shown its own message for the failing
                    // row; this message then appears after it.
                    msh.MessageBox(MessageType.Information, "Please enter required fields in Body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// Checks every body row except the last, which the import path treats as an empty entry
        /// row. It returns false at the first row missing party, product or a positive quantity, or
        /// failing the RMA count rule.
        /// </summary>
        private bool ImportBodyValidation()
        {
            bool _IsValid = false;

            // With the trailing empty row, a body needs at least two rows to contain any data.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                int ik = 0;
                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    ik++;
                    // ik counts from 1, so the last row is skipped; with Count 4, rows 1 to 3 are
                    // checked.
                    if (ik < _viewModel._bodyDataSource.Count)
                    {
                        // Once a row passes, _IsValid is set true after the barcode checks
                        // whatever path ran, so the method returns true when every checked row
                        // passes.
                        if (item.Party.Id > 0 && item.Product.Id > 0 && item.Qty > 0M)
                        {
                            MstBaseUnitData _mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                            // The RMA count rule applies only with RMA on, a row-wise barcode mode
                            // on and a passing barcode-type check for the product.
                            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(_mstBaseUnitData.IsSerialNoProduct))
                            {
                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(_mstBaseUnitData.IsSerialNoProduct) && item.IsUnique.Equals(1))
                                {
                                    // A decimal Qty is compared with the entry count. Qty 3 needs
                                    // exactly 3 RMA entries, and a fractional Qty such as 2.5 can
                                    // never match.
                                    if (item.Qty == item.RMADataSource.Count)
                                    {
                                        _IsValid = true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Rows that are not unique serial or manual types must carry
                                    // exactly one RMA entry, whatever their quantity.
                                    if (item.RMADataSource.Count == 1)
                                    {
                                        _IsValid = true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                                        return false;
                                    }
                                }
                            }

                            //Setting last row is Valid
                            _IsValid = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter required fields in body.");
                            return false;
                        }  
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter at least one row in body.");
                return false;
            }

            // Always true here: Count above 1 guarantees at least one checked row, and each
            // failure returns earlier.
            return _IsValid;
        }

        /// <summary>
        /// Requires a non-null Branch and positive Branch, Location and StorageBin ids; only Branch
        /// is checked for null before its Id is read.
        /// </summary>
        private bool ImportHeaderValidation()
        {
            if (_viewModel._headerData.Branch != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 &&
                _viewModel._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Drops the trailing empty row and groups the remaining rows by voucher-level fields. Each
        /// group is saved as a separate transaction through SavingTransactionsProcess, then
        /// document attachments are saved once.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool isSaved = false;

            //Last Row is Empty so we need to Remove that Row in our Body
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // The trailing row is removed from the bound collection itself, so it stays removed
            // even if a later group fails. The grouping key uses the string forms of the dates and
            // the ids of party, voucher type and executive.
            var query = from t in _viewModel._bodyDataSource
                        group t by new { date = t.DateAsString, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id } into g
                        select new PurchaseVouchersBodyData(_viewModel)
                        {
                            // Each group's representative row is rebuilt from the key: the date
                            // strings are converted back to DateTime and the ids are resolved to
                            // master data through lookups.
                            Date = Convert.ToDateTime(g.Key.date),
                            Party = lh.GetMasterDataFromDataBaseUsingMstId(g.Key.party.ToString()),
                            RefBillNo = g.Key.refBillNo,
                            Remarks = g.Key.remarks,
                            VoucherType = lh.GetCommonMstData(g.Key.voucherType),
                            RefBillDate = Convert.ToDateTime(g.Key.refBillDate),
                            Executive = lh.GetCommonMstData(g.Key.executive)
                        };

            // For example, five rows where three share party A and the same date, bill, remarks,
            // type and executive, and two share party B, give two groups and two vouchers.
            List<PurchaseVouchersBodyData> groupedList = query.ToList();

            if (groupedList != null && groupedList.Count > 0)
            {
                foreach (var item in groupedList)
                {
                    // Body rows are selected by the date parts of Date and RefBillDate and by id
                    // equality, rather than by the string keys used for grouping; the list becomes
                    // the body of that group's voucher.
                    var filterList = _viewModel._bodyDataSource.Where(x => x.Date.Date.Equals(Convert.ToDateTime(item.Date).Date) &&
                            x.Party.Id.Equals(item.Party.Id) &&
                            x.RefBillNo.Equals(item.RefBillNo) &&
                            x.Remarks.Equals(item.Remarks) &&
                            x.VoucherType.Id.Equals(item.VoucherType.Id) &&
                            x.RefBillDate.Date.Equals(Convert.ToDateTime(item.RefBillDate).Date) &&
                            x.Executive.Id.Equals(item.Executive.Id)).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        // Groups are saved in order, and the first failure returns false; groups
                        // saved before it are not undone here.
                        isSaved = SavingTransactionsProcess(filterList);

                        if (!isSaved)
                            return false;
                    }
                }

                //DocumentAttachment goes here
                if (this._viewModel._documentAttachmentsData != null)
                    new ConfigHelperForTrans().DocumentAttachmentDataSaving(this._viewModel._documentAttachmentsData);
            }

            // Reflects the last group saved, and is false when there were no groups.
            return isSaved;
        }

        /// <summary>
        /// Saves one group as one voucher, the same way as SaveMechanism, but without the success
        /// message, voucher display or SMS; TransSaveProcess reports once after all groups.
        /// </summary>
        private bool SavingTransactionsProcess(List<PurchaseVouchersBodyData> filterList)
        {
            bool isSaved = false;

            // A new transaction id is taken for each group just before its XML is built, so
            // consecutive groups do not reuse one id.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            //Executing XElement
            XElement _xelemet = GetXElementForSave(filterList);

            //Executing SQL Query
            string result = dch.GetResultFromDataBase(SPName.USP_MTRes.ToString(), _xelemet, TransType.MReturnsRaw.ToString());


            // voucherNo is a class field, so each group overwrites it, and LastVNo and _fmData end
            // up holding the last group's number.
            isSaved = Int32.TryParse(result, out voucherNo);

            if (isSaved)
            {
                if (voucherNo > 0)
                {
                    // A parsed value of zero or less counts as success but leaves LastVNo and
                    // _fmData unchanged.
                    _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                    //Primary Menu DataGrid last Voucher series and VoucherNo updating for Report use
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
            }
            else
            {
                // A non-numeric reply fails this group, and ImportSaveProcess stops before any
                // later group.
                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            }

            return isSaved;
        }

        #endregion
    }
}
