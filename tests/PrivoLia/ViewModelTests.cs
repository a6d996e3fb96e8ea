using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.ReportsModel;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using Xunit;

// Tests set LoginUserSession's shared amount format, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.PrivoLia
{
    public class ViewModelTests
    {
        [Fact]
        public void PartyStatementCarriesTheOpeningBalanceIntoTheRunningBalance()
        {
            int places = LoginUserSession._amountDecimalPlaces;
            string format = LoginUserSession._amountFormat;
            try
            {
                LoginUserSession._amountDecimalPlaces = 2;
                LoginUserSession._amountFormat = string.Empty;
                var vm = new BillWisePartyStatementDataViewModel();
                var opening = new BillWisePartyStatementData { VoucherNo = "BROUGHT FORWARD", ForwardDebit = 500m, ForwardCredit = 200m };
                var sale = new BillWisePartyStatementData { VoucherNo = "SI/1", Debit = 100m };
                var receipt = new BillWisePartyStatementData { VoucherNo = "RC/1", Credit = 600m };
                var settled = new BillWisePartyStatementData { VoucherNo = "SI/2", Debit = 200m };

                vm.UpdateBalances(new List<BillWisePartyStatementData> { opening, sale, receipt, settled });

                Assert.Equal(300m, opening.Debit);
                Assert.Equal(0m, opening.Credit);
                Assert.Equal("300.00 Dr", opening.Balance);
                Assert.Equal("400.00 Dr", sale.Balance);
                Assert.Equal("200.00 Cr", receipt.Balance);
                Assert.Equal("0.00", settled.Balance);
            }
            finally
            {
                LoginUserSession._amountDecimalPlaces = places;
                LoginUserSession._amountFormat = format;
            }
        }

        [Fact]
        public void ExchangeRatesReportReadsRowsByAttributeNameAndTotalsTheRates()
        {
            var vm = new AssignExchangeRatesViewModel();
            var data = new XElement("Report",
                new XElement("Data", new XAttribute("Currency", "USD"), new XAttribute("ExchangeRate", "82.50"),
                    new XAttribute("EffectiveFrom", "01-04-2024"), new XAttribute("Unknown", "x")),
                new XElement("Data", new XAttribute("Currency", "EUR"), new XAttribute("ExchangeRate", "90.25"),
                    new XAttribute("ExchangeRateType", "")));

            List<AssignExchangeRatesReportData> rows = vm.GetReportDataList(data, null);
            vm.SummaryData(rows, null);

            Assert.Equal(2, rows.Count);
            Assert.Equal("USD", rows[0].Currency);
            Assert.Equal(82.50m, rows[0].ExchangeRate);
            Assert.Equal("01-04-2024", rows[0].EffectiveFrom);
            Assert.Equal(string.Empty, rows[1].ExchangeRateType);
            Assert.Equal(172.75m, vm._summaryData.ExchangeRate);
        }

        [Fact]
        public void ChequeDepositRowsSavedWithoutTheEntryRowReloadWithTheirTotals()
        {
            var vm = new ChequeDepositsViewModel(1, 0);
            ChequeDepositsBodyData cheque = vm._bodyDataSource[0];
            cheque.Drawer = "Ravi Traders";
            cheque.Bank = "State Bank";
            cheque.Town = "Pune";
            cheque.ChequeNo = "004512";
            cheque.Qty = 1m;
            cheque.Amount = 2500m;
            vm.AddNewRowToTheDataGridWithHeaderMstValues();

            XElement accounts = vm.GetAccountsDataXElement();
            Assert.Single(accounts.Elements("AccountsData"));

            var reloaded = new ChequeDepositsViewModel(1, 0);
            reloaded.FillValuesOfTheTransactionForTheEditedVoucherNo(new XElement("Vouchers", new XElement("Voucher", accounts)), false, true);

            Assert.Equal(2, reloaded._bodyDataSource.Count);
            ChequeDepositsBodyData row = reloaded._bodyDataSource[0];
            Assert.Equal("Ravi Traders", row.Drawer);
            Assert.Equal("State Bank", row.Bank);
            Assert.Equal("Pune", row.Town);
            Assert.Equal("004512", row.ChequeNo);
            Assert.Equal(2500m, row.Amount);
            Assert.Equal(2500m, reloaded._footerData.Amount);
            Assert.Equal(1m, reloaded._footerData.Qty);
        }

        [Fact]
        public void NewCustomerAndVehicleAreSavedTogetherWithTheVehicleLinkedToTheCustomer()
        {
            var vm = new global::PrivoLia.AutoModel.CustomerAndVehicleViewModel();
            vm.ccData.CustomerBaseData.Id = 700;
            vm.ccData.CustomerBaseData.Name = "Anil Kumar";
            vm.ccData.BaseData.Id = 900;
            vm.ccData.BaseData.Name = "KA01AB1234";
            vm.ccData.Address1 = "  MG Road ";
            vm.ccData.MobileNo = "9800000001";
            vm.ccData.ChassisNo = "MA3EXA11S00123456";
            vm.ccData.NomineeName = "Sita";
            vm.ccData.InsurancePremium = 4500m;

            XElement withoutGst = vm.PrepareVehicleAndCustomerMstDataXElementForNewCC();
            XElement customer = withoutGst.Element("CustomerMstData");
            Assert.Equal("MG Road", customer.Element("Address").Element("AddressData").Attribute("Address1").Value);
            Assert.Null(customer.Element("RegistrationInfo"));
            XElement vehicle = withoutGst.Element("VehicleMstData");
            Assert.Equal("900", vehicle.Attribute("MstId").Value);
            XElement vehicleData = vehicle.Element("Vehicle").Element("VehicleData");
            Assert.Equal("700", vehicleData.Attribute("CustomerId").Value);
            Assert.Equal("MA3EXA11S00123456", vehicleData.Attribute("ChassisNo").Value);
            XElement crm = vehicle.Element("CRM").Element("CRMData");
            Assert.Equal("Sita", crm.Attribute("NomineeName").Value);
            Assert.Equal("4500", crm.Attribute("InsurancePremium").Value);

            vm.ccData.GST = "29ABCDE1234F1Z5 ";
            XElement withGst = vm.PrepareVehicleAndCustomerMstDataXElementForNewCC();
            Assert.Equal("29ABCDE1234F1Z5", withGst.Element("CustomerMstData").Element("RegistrationInfo")
                .Element("RegistrationInfoData").Attribute("GST").Value);
        }

        [Fact]
        public void ClearedBankEntryStaysInTheReconciliationReport()
        {
            var vm = (BRSReportViewModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(BRSReportViewModel));
            var row = new XElement("Row", new XAttribute("MenuItemId", 10), new XAttribute("TransId", 7),
                new XAttribute("Date", "2024-03-01"), new XAttribute("Debit", "500"), new XAttribute("Credit", "0"),
                new XAttribute("InstrumentNo", "CHQ1"), new XAttribute("InstrumentDate", "2024-03-01"),
                new XAttribute("InstrumentDetails", ""), new XAttribute("BRSId", 3));
            var brs = new XElement("BRS", new XAttribute("BRSId", 3), new XAttribute("Cleared", 1),
                new XAttribute("ClearDate", "2024-03-05"), new XAttribute("Status", "Cleared"));
            var vouchers = new XElement("Vouchers", new XElement("Voucher", new XAttribute("MenuItemId", 10),
                new XAttribute("TransId", 7), new XAttribute("VS", "BR"), new XAttribute("VN", "105")));

            var list = vm.GetReportDataListTrailVersion(new List<XElement> { row }, new List<XElement> { brs }, vouchers);

            var data = Assert.Single(list);
            Assert.Equal("Cleared", data.Status);
            Assert.Equal(500m, data.Debit);
        }

        [Fact]
        public void TheJobcardInvoiceHeaderKeepsItsDocumentStructureWhereTheEditLoaderReadsIt()
        {
            // The constructor loads master lists from the database; the header row needs only the header.
            var vm = (AutoServiceViewModel)FormatterServices.GetUninitializedObject(typeof(AutoServiceViewModel));
            vm._headerData = new JobcardInvoiceHeaderData(vm);
            vm._headerData.DocumentStructure = new CommonMstData { Id = 12 };

            var data = vm.GetHeaderDataXElementForJI().Element("HeaderData");

            Assert.Equal("12", data.Attribute("TaxTypeId").Value);
        }

        [Fact]
        public void AnExchangeOnAMedicineBillWithEarlierPaymentsPutsOnlyTheOutstandingAmountInCash()
        {
            var vm = (HSPMedicinesSalesViewModel)FormatterServices.GetUninitializedObject(typeof(HSPMedicinesSalesViewModel));
            vm._headerData = (HSPMedicinesSalesHeaderData)FormatterServices.GetUninitializedObject(typeof(HSPMedicinesSalesHeaderData));
            var footer = new MedicinesSummaryData(vm);

            footer.BillValue = 1000m;
            footer.Payments = 300m;
            footer.ExchangeAmount = 100m;

            // 1000 less the 100 exchange and the 300 paid leaves 600; nothing is refunded.
            Assert.Equal(600m, footer.Cash);
            Assert.Equal(0m, footer.Refund);
        }

        [Fact]
        public void TheVatOfARetailPurchaseLineIsPostedToItsVatAccountWithItsAmount()
        {
            var vm = (RetailPurchaseVouchersAdvViewModel)FormatterServices.GetUninitializedObject(typeof(RetailPurchaseVouchersAdvViewModel));
            vm._headerData = (RetailPurchaseVouchersAdvHeaderData)FormatterServices.GetUninitializedObject(typeof(RetailPurchaseVouchersAdvHeaderData));
            vm._headerData.Branch = new PartyMstData(1, "Main");
            vm._headerData.Party = new PartyMstData(5, "Supplier");
            vm._headerData.ContraAccount = new PartyMstData(20, "Purchases");
            var line = (RetailPurchaseVouchersAdvBodyData)FormatterServices.GetUninitializedObject(typeof(RetailPurchaseVouchersAdvBodyData));
            line.AssVal = 1000m;
            line.VAT = 50m;
            line.VATAccountId = 30;
            line.LineInfo = string.Empty;
            vm._bodyDataSource = new ObservableCollection<RetailPurchaseVouchersAdvBodyData> { line };

            var vatRows = vm.GetLedgerDataXElementRowWise().Elements("LedgerData").Where(x => x.Attribute("AccountId").Value == "30").ToList();

            Assert.NotEmpty(vatRows);
            Assert.Equal(50m, vatRows.Sum(x => decimal.Parse(x.Attribute("Debit").Value, CultureInfo.InvariantCulture) + decimal.Parse(x.Attribute("Credit").Value, CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void AnInclusiveExchangeLineWithCessKeepsTheCessInItsNet()
        {
            var line = new SMPOSExchangeData();
            line.Inclusive = 1;
            line.Qty = 1m;
            line.Rate = 110m;
            line.CessRate = 10m;

            // 110 inclusive of 10% cess: 100 assessable, 10 cess, and the line still totals 110.
            Assert.Equal(100m, line.AssVal);
            Assert.Equal(10m, line.Cess);
            Assert.Equal(110m, line.Net);
        }

        [Fact]
        public void AChargeLineLosesTheServiceTaxShareWhenNoTaxClassApplies()
        {
            var line = new ChargesDeductionData(new DateTime(2024, 4, 1), 1m, new CommonMstData(), "1");
            line.Charges = 1000m;
            line.STRate = 9m;
            Assert.Equal(1090m, line.TotalCharges);

            line.Account = new CommonMstData { Id = 7 };

            Assert.Equal(0m, line.ST);
            Assert.Equal(1000m, line.TotalCharges);
        }

        [Fact]
        public void SetoffRowsOfAMultipleSaveCarryTheirOwnLineNumbers()
        {
            var vm = (SalesInvoicesViewModel)FormatterServices.GetUninitializedObject(typeof(SalesInvoicesViewModel));
            vm._menuItemId = 1;
            vm._transId = 7;
            var rows = new List<SalesInvoicesBodyData>();
            foreach (var (pendingId, qty) in new[] { (11L, 2m), (0L, 1m), (12L, 3m) })
            {
                var row = (SalesInvoicesBodyData)FormatterServices.GetUninitializedObject(typeof(SalesInvoicesBodyData));
                row.PendingId = pendingId;
                row.QtyInBase = qty;
                rows.Add(row);
            }

            var setoffs = vm.GetPendingSetoffDataXElementMultiple(rows).Elements("PendingSetoffData").ToList();

            Assert.Equal(new[] { "1", "3" }, setoffs.Select(x => x.Attribute("RNo").Value));
        }

        [Fact]
        public void ClearedLookupsOfAnUnboundEntryReadAsEmptyInsteadOfNull()
        {
            // The accounts master's constructor loads its lists from the database; clearing and
            // the preferences check need only the party data.
            var vm = (AccountsMstViewModel)FormatterServices.GetUninitializedObject(typeof(AccountsMstViewModel));
            vm._partyMstData = new PartyMstData();
            vm.ClearingValues();
            Assert.False(vm.EnteredPreferencesDataIsValid());

            var entry = new AdvanceImportMasterData();
            entry.Type = null;
            Assert.NotNull(entry.Type);
            Assert.Equal("*", entry.ErrorLabel);
        }

        [Fact]
        public void InclusiveReturnLinesOfTheReportsStillGetTheirTaxFreeGrossRateAndDiscount()
        {
            var vm = new DynamicAutoReportViewModel();
            var line = new DynamicAutoReportData { Inclusive = 1, Qty = -2m, Rate = 590m, Gross = -1180m, VatRate = 18m, Disc = -118m };

            vm.SetInclFields(line);

            Assert.Equal(-1000m, line.InclGross);
            Assert.Equal(590m, line.InclRate);
            Assert.Equal(-118m, line.InclDisc);

            // The listing reports' constructors load lookups from the database; SetInclFields needs none.
            var sale = new SalesListingReportData { Inclusive = 1, Qty = -2m, Rate = 590m, Gross = -1180m, VATRate = 18m };
            ((SalesListingReportViewModel)FormatterServices.GetUninitializedObject(typeof(SalesListingReportViewModel))).SetInclFields(sale);
            var purchase = new PurchaseListingReportData { Inclusive = 1, Qty = -2m, Rate = 590m, Gross = -1180m, VATRate = 18m };
            ((PurchaseListingReportViewModel)FormatterServices.GetUninitializedObject(typeof(PurchaseListingReportViewModel))).SetInclFields(purchase);
            var basePurchase = new PurchaseBaseListingReportData { Inclusive = 1, Qty = -2m, Rate = 590m, Gross = -1180m, VATRate = 18m };
            ((PurchaseBaseListingReportViewModel)FormatterServices.GetUninitializedObject(typeof(PurchaseBaseListingReportViewModel))).SetInclFields(basePurchase);
            var held = new global::PrivoLia.ReportsModel.Derived_ReportsModel.HoldHospitalData { Inclusive = 1, Qty = -2m, Rate = 590m, Gross = -1180m, VATRate = 18m };
            ((global::PrivoLia.ReportsModel.Derived_ReportsModel.HoldedReportViewModel)FormatterServices.GetUninitializedObject(typeof(global::PrivoLia.ReportsModel.Derived_ReportsModel.HoldedReportViewModel))).SetInclFields(held);
            var jobcard = new JobcardInvoiceReportData { Inclusive = 1, Qty = -2m, Rate = 590m, Gross = -1180m, VatRate = 18m };
            ((JobcardInvoiceReportViewModel)FormatterServices.GetUninitializedObject(typeof(JobcardInvoiceReportViewModel))).SetInclFields(jobcard);
            Assert.Equal(new[] { -1000m, -1000m, -1000m, -1000m, -1000m }, new[] { sale.InclGross, purchase.InclGross, basePurchase.InclGross, held.InclGross, jobcard.InclGross });
            Assert.Equal(new[] { 590m, 590m, 590m, 590m, 590m }, new[] { sale.InclRate, purchase.InclRate, basePurchase.InclRate, held.InclRate, jobcard.InclRate });
        }

        [Fact]
        public void ConversionImportProductRowsCarryTheMenuItemId()
        {
            var vm = (ImportCPViewModel)FormatterServices.GetUninitializedObject(typeof(ImportCPViewModel));
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(ImportCPViewModel).GetField("_menuItemId", flags).SetValue(vm, 3000469);
            typeof(ImportCPViewModel).GetField("_masterTypeId", flags).SetValue(vm, 1000477);
            vm._importInputProductDataSource = new ObservableCollection<ImportCPProductsData> { new ImportCPProductsData { Name = "Mix", Qty = 2 }, new ImportCPProductsData() };
            vm._importOutputProductDataSource = new ObservableCollection<ImportCPProductsData> { new ImportCPProductsData { Name = "Mix", Qty = 1 }, new ImportCPProductsData() };

            XElement from = vm.GetInputProductsXElement().Element("FromProductsData");
            XElement to = vm.GetOutputProductsXElement().Element("ToProductsData");

            Assert.Equal("3000469", from.Attribute("MenuItemId").Value);
            Assert.Equal("3000469", to.Attribute("MenuItemId").Value);
            Assert.Equal("1000477", from.Attribute("TransId").Value);
        }

        [Fact]
        public void AReceiptRowWithoutItsScreenKeepsItsAccountWhenAPayModeIsChosen()
        {
            var row = new ImportPartyReceiptsBodyData();
            var account = new CommonMstData(9, "Cash");
            row.Account = account;

            row.PayMode = new CommonMstData(4, "Cheque");

            Assert.Same(account, row.Account);
        }

        [Fact]
        public void ClearedMastersSaveWithTheEmptyDefaultsOfANewRecord()
        {
            var role = new global::PrivoLia.MastersModel.UserRoleMstViewModel();
            role._userRoleMstData.BaseData.Name = "Cashiers";
            role.ClearingValues();
            XElement roleXml = role.UserRoleMstXElementData();
            Assert.Equal("0", roleXml.Element("MstData").Element("UserRoleType").Element("UserRoleTypeData").Attribute("UserRoleTypeId").Value);

            var component = new PayComponentTypeMstViewModel();
            component.ClearingValues();
            XElement componentXml = component.PrepareXelementData().Element("MstData").Element("PayComponentType").Element("PayComponentTypeData");
            Assert.Equal(string.Empty, componentXml.Attribute("ComponentType").Value);
            Assert.Equal("0", componentXml.Attribute("RoundOffTypeId").Value);

            var planning = new RoomPlanningMstViewModel();
            planning._roomPlanningMstData.Breakfast = new CommonMstData(2, "Breakfast");
            planning.ClearingValues();
            XElement planningXml = planning.SaveMasterFacilitiesDataXElement().Element("MstRoomPlanningData");
            Assert.Equal("0", planningXml.Attribute("MemberId").Value);
        }

        [Fact]
        public void RowWiseSalesBillsFollowChargesAndDeductions()
        {
            bool rowWise = LoginUserOptions.CalculateRowWiseBillDiscRateInSales;
            LoginUserOptions.CalculateRowWiseBillDiscRateInSales = true;
            try
            {
                var invoice = new SalesInvoicesSummaryData(null);
                var returns = new HSPMedicinesReturnsSummaryData(null);
                var accounting = new AccountingSalesSummaryData((AccountingSalesViewModel)FormatterServices.GetUninitializedObject(typeof(AccountingSalesViewModel)));
                var production = new global::PrivoLia.ProductionModels.ProductionSalesSummaryData(null);
                var fentaza = new ProductionFENTAZASalesSummaryData(null);
                invoice.PropertyChanged += delegate { };
                returns.PropertyChanged += delegate { };
                accounting.PropertyChanged += delegate { };
                production.PropertyChanged += delegate { };
                fentaza.PropertyChanged += delegate { };
                invoice.Net = returns.Net = accounting.Net = production.Net = fentaza.Net = 1000m;
                fentaza.TotalCharges = 40m;
                invoice.Charges = returns.Charges = accounting.TotalCharges = production.Charges = fentaza.Charges = 40m;
                invoice.Deductions = returns.Deductions = accounting.Deductions = production.Deductions = fentaza.Deductions = 10m;

                Assert.Equal(new[] { 1030m, 1030m, 1030m, 1030m, 1030m },
                    new[] { invoice.BillValue, returns.BillValue, accounting.BillValue, production.BillValue, fentaza.BillValue });
            }
            finally
            {
                LoginUserOptions.CalculateRowWiseBillDiscRateInSales = rowWise;
            }
        }

        [Fact]
        public void RowsBuiltWithoutAListenerStillRecomputeTheirValues()
        {
            var report = new global::PrivoLia.ProductionModels.ProductionInventoryReportData { Qty = 12.5m };
            report.EditRate = 40m;
            Assert.Equal(500m, report.Gross);

            var stone = new global::RalbeFen.Jewellery.StoneDeatilsData();
            stone.StoneCarat = 5m;
            stone.StoneCharge = 1000m;
            Assert.Equal(1.0m, stone.StoneWeight);
            Assert.Equal(5000m, stone.TotalValue);
        }

        [Fact]
        public void APayStructureRowSavesItsComponentTypeId()
        {
            // The constructor loads lookups from the database; saving rows needs only the structure data.
            var vm = (PayStructureMstViewModel)FormatterServices.GetUninitializedObject(typeof(PayStructureMstViewModel));
            vm._payStructureMstData = new PayStructureMstData();
            vm._payStructureMstData.PayStructureComponentsDataSource.Add(
                new PayStructureComponentsData { PayComponentType = new CommonMstData(7, "Earnings"), DisableCalc = 1 });
            vm._payStructureMstData.PayStructureComponentsDataSource.Add(new PayStructureComponentsData());

            XElement rows = vm.SaveComponentsXElement();

            Assert.Equal("7", rows.Element("PayStructureComponentsData").Attribute("PayComponentTypeId").Value);
        }
    }
}
