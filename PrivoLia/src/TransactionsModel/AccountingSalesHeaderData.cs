using System;
using System.ComponentModel;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Header of an accounting sales invoice (AccountingSalesViewModel._headerData), written from
    /// its callers: the fields the view model, its rows and the sales invoice screen read and set.
    /// A master selection set to null becomes an empty CommonMstData, as in the other sales
    /// headers; the voucher date starts from the server date.
    /// </summary>
    public class AccountingSalesHeaderData : INotifyPropertyChanged
    {
        private bool afqzbv = false;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData agentForConfiguration = new CommonMstData();
        private CommonMstData branch = new CommonMstData();
        private CommonMstData branchForConfiguration = new CommonMstData();
        private string broker = string.Empty;
        private int cotq = 0;
        private int cotqForConfiguration = 0;
        private int crs = 0;
        private string cardNo = string.Empty;
        private CommonMstData cashBillAccForConfig = new CommonMstData();
        private CommonMstData cashBillAccount = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private long copyVNoTransId = 0;
        private CommonMstData costCentre = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private CommonMstData currencyForConfiguration = new CommonMstData();
        private string customer = string.Empty;
        private DateTime date = DateTime.Now;
        private DateTime deliveryDate = DateTime.Now;
        private CommonMstData discStructure = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private string driver = string.Empty;
        private DateTime dueDate = DateTime.Now;
        private string eInvAckDate = string.Empty;
        private string eInvAckNo = string.Empty;
        private string eInvCategory = string.Empty;
        private string eInvDocDate = string.Empty;
        private string eInvDocNo = string.Empty;
        private string eInvDocType = string.Empty;
        private string eInvIGSTOnINTRA = string.Empty;
        private string eInvIRN = string.Empty;
        private string eInvQRCode = string.Empty;
        private string eInvRegRev = string.Empty;
        private string ewbDispAddress1 = string.Empty;
        private string ewbDispAddress2 = string.Empty;
        private string ewbDispLocation = string.Empty;
        private string ewbDispName = string.Empty;
        private int ewbDispPin = 0;
        private CommonMstData ewbDispStatecode = new CommonMstData();
        private int ewbDistance = 0;
        private string ewbDt = string.Empty;
        private CommonMstData ewbModeOfTrp = new CommonMstData();
        private string ewbNo = string.Empty;
        private string ewbShipAddress1 = string.Empty;
        private string ewbShipAddress2 = string.Empty;
        private string ewbShipGSTIN = string.Empty;
        private string ewbShipLegalName = string.Empty;
        private string ewbShipLocation = string.Empty;
        private int ewbShipPin = 0;
        private CommonMstData ewbShipStatecode = new CommonMstData();
        private string ewbShipTradeName = string.Empty;
        private DateTime ewbTrpDocDate = DateTime.Now;
        private string ewbTrpDocNo = string.Empty;
        private string ewbTrpId = string.Empty;
        private string ewbTrpName = string.Empty;
        private string ewbValidTill = string.Empty;
        private string ewbVehicleNo = string.Empty;
        private CommonMstData ewbVehicleType = new CommonMstData();
        private long editBinId = 0;
        private decimal exchangeRate = 0;
        private CommonMstData exchangeRateType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private int fbrcvNo = 0;
        private int fmir = 0;
        private int fph = 0;
        private int fphForConfiguration = 0;
        private int gpfdms = 0;
        private int import = 0;
        private bool inclusive = false;
        private string invoiceCode = string.Empty;
        private string invoiceDate = string.Empty;
        private string invoiceDate_Time = string.Empty;
        private string invoiceFiscalCode = string.Empty;
        private MstType invoiceMode = new MstType();
        private string invoiceNumber = string.Empty;
        private string invoiceSaleType = string.Empty;
        private string invoiceTime = string.Empty;
        private int isCashBill = 0;
        private int isCashBillForConfiguration = 0;
        private int isEInvoice = 0;
        private int isEWaybill = 0;
        private int isZRA = 0;
        private DateTime lrDate = DateTime.Now;
        private string lrNo = string.Empty;
        private string lastVNo = string.Empty;
        private CommonMstData location = new CommonMstData();
        private CommonMstData locationForConfiguration = new CommonMstData();
        private CommonMstData loyalityAccount = new CommonMstData();
        private int manualVoucher = 0;
        private string mobileNo = string.Empty;
        private string mrVNo = string.Empty;
        private decimal newSaleRate = 0;
        private int nonInventory = 0;
        private int nonInventoryForConfiguration = 0;
        private int otp = 0;
        private decimal oldSaleRate = 0;
        private string psUser = string.Empty;
        private CommonMstData party = new CommonMstData();
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyCity = string.Empty;
        private CommonMstData partyForConfiguration = new CommonMstData();
        private string partyGST = string.Empty;
        private string partyPIN = string.Empty;
        private string partyState = string.Empty;
        private decimal partyTurnover = 0;
        private MstType paymentMode = new MstType();
        private string pendingDate = string.Empty;
        private string pendingVNo = string.Empty;
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string serialNo = string.Empty;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData storageBinForConfiguration = new CommonMstData();
        private CommonMstData tcsAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData taxClassForConfiguration = new CommonMstData();
        private string terminalId = string.Empty;
        private string transactedUser = string.Empty;
        private CommonMstData transporter = new CommonMstData();
        private string userName = string.Empty;
        private string vehicle = string.Empty;
        private int voucherNo = 0;
        private string voucherSeries = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private string waybill = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public AccountingSalesHeaderData(AccountingSalesViewModel viewModel)
        {
            _viewModel = viewModel;
            date = new ListHelper().GetServerDate();
        }

        public bool AFQZBV
        {
            get { return afqzbv; }
            set { afqzbv = value; FirePropertyChanges("AFQZBV"); }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value ?? new CommonMstData(); FirePropertyChanges("Agent"); }
        }

        public CommonMstData AgentForConfiguration
        {
            get { return agentForConfiguration; }
            set { agentForConfiguration = value ?? new CommonMstData(); FirePropertyChanges("AgentForConfiguration"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value ?? new CommonMstData(); FirePropertyChanges("Branch"); }
        }

        public CommonMstData BranchForConfiguration
        {
            get { return branchForConfiguration; }
            set { branchForConfiguration = value ?? new CommonMstData(); FirePropertyChanges("BranchForConfiguration"); }
        }

        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanges("Broker"); }
        }

        public int COTQ
        {
            get { return cotq; }
            set { cotq = value; FirePropertyChanges("COTQ"); }
        }

        public int COTQForConfiguration
        {
            get { return cotqForConfiguration; }
            set { cotqForConfiguration = value; FirePropertyChanges("COTQForConfiguration"); }
        }

        public int CRS
        {
            get { return crs; }
            set { crs = value; FirePropertyChanges("CRS"); }
        }

        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; FirePropertyChanges("CardNo"); }
        }

        public CommonMstData CashBillAccForConfig
        {
            get { return cashBillAccForConfig; }
            set { cashBillAccForConfig = value ?? new CommonMstData(); FirePropertyChanges("CashBillAccForConfig"); }
        }

        public CommonMstData CashBillAccount
        {
            get { return cashBillAccount; }
            set { cashBillAccount = value ?? new CommonMstData(); FirePropertyChanges("CashBillAccount"); }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value ?? new CommonMstData(); FirePropertyChanges("ContraAccount"); }
        }

        public long CopyVNoTransId
        {
            get { return copyVNoTransId; }
            set { copyVNoTransId = value; FirePropertyChanges("CopyVNoTransId"); }
        }

        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set { costCentre = value ?? new CommonMstData(); FirePropertyChanges("CostCentre"); }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value ?? new CommonMstData(); FirePropertyChanges("Currency"); }
        }

        public CommonMstData CurrencyForConfiguration
        {
            get { return currencyForConfiguration; }
            set { currencyForConfiguration = value ?? new CommonMstData(); FirePropertyChanges("CurrencyForConfiguration"); }
        }

        public string Customer
        {
            get { return customer; }
            set { customer = value; FirePropertyChanges("Customer"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }

        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; FirePropertyChanges("DeliveryDate"); }
        }

        public CommonMstData DiscStructure
        {
            get { return discStructure; }
            set { discStructure = value ?? new CommonMstData(); FirePropertyChanges("DiscStructure"); }
        }

        public CommonMstData Division
        {
            get { return division; }
            set { division = value ?? new CommonMstData(); FirePropertyChanges("Division"); }
        }

        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanges("Driver"); }
        }

        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanges("DueDate"); }
        }

        public string EInvAckDate
        {
            get { return eInvAckDate; }
            set { eInvAckDate = value; FirePropertyChanges("EInvAckDate"); }
        }

        public string EInvAckNo
        {
            get { return eInvAckNo; }
            set { eInvAckNo = value; FirePropertyChanges("EInvAckNo"); }
        }

        public string EInvCategory
        {
            get { return eInvCategory; }
            set { eInvCategory = value; FirePropertyChanges("EInvCategory"); }
        }

        public string EInvDocDate
        {
            get { return eInvDocDate; }
            set { eInvDocDate = value; FirePropertyChanges("EInvDocDate"); }
        }

        public string EInvDocNo
        {
            get { return eInvDocNo; }
            set { eInvDocNo = value; FirePropertyChanges("EInvDocNo"); }
        }

        public string EInvDocType
        {
            get { return eInvDocType; }
            set { eInvDocType = value; FirePropertyChanges("EInvDocType"); }
        }

        public string EInvIGSTOnINTRA
        {
            get { return eInvIGSTOnINTRA; }
            set { eInvIGSTOnINTRA = value; FirePropertyChanges("EInvIGSTOnINTRA"); }
        }

        public string EInvIRN
        {
            get { return eInvIRN; }
            set { eInvIRN = value; FirePropertyChanges("EInvIRN"); }
        }

        public string EInvQRCode
        {
            get { return eInvQRCode; }
            set { eInvQRCode = value; FirePropertyChanges("EInvQRCode"); }
        }

        public string EInvRegRev
        {
            get { return eInvRegRev; }
            set { eInvRegRev = value; FirePropertyChanges("EInvRegRev"); }
        }

        public string EWbDispAddress1
        {
            get { return ewbDispAddress1; }
            set { ewbDispAddress1 = value; FirePropertyChanges("EWbDispAddress1"); }
        }

        public string EWbDispAddress2
        {
            get { return ewbDispAddress2; }
            set { ewbDispAddress2 = value; FirePropertyChanges("EWbDispAddress2"); }
        }

        public string EWbDispLocation
        {
            get { return ewbDispLocation; }
            set { ewbDispLocation = value; FirePropertyChanges("EWbDispLocation"); }
        }

        public string EWbDispName
        {
            get { return ewbDispName; }
            set { ewbDispName = value; FirePropertyChanges("EWbDispName"); }
        }

        public int EWbDispPin
        {
            get { return ewbDispPin; }
            set { ewbDispPin = value; FirePropertyChanges("EWbDispPin"); }
        }

        public CommonMstData EWbDispStatecode
        {
            get { return ewbDispStatecode; }
            set { ewbDispStatecode = value ?? new CommonMstData(); FirePropertyChanges("EWbDispStatecode"); }
        }

        public int EWbDistance
        {
            get { return ewbDistance; }
            set { ewbDistance = value; FirePropertyChanges("EWbDistance"); }
        }

        public string EWbDt
        {
            get { return ewbDt; }
            set { ewbDt = value; FirePropertyChanges("EWbDt"); }
        }

        public CommonMstData EWbModeOfTrp
        {
            get { return ewbModeOfTrp; }
            set { ewbModeOfTrp = value ?? new CommonMstData(); FirePropertyChanges("EWbModeOfTrp"); }
        }

        public string EWbNo
        {
            get { return ewbNo; }
            set { ewbNo = value; FirePropertyChanges("EWbNo"); }
        }

        public string EWbShipAddress1
        {
            get { return ewbShipAddress1; }
            set { ewbShipAddress1 = value; FirePropertyChanges("EWbShipAddress1"); }
        }

        public string EWbShipAddress2
        {
            get { return ewbShipAddress2; }
            set { ewbShipAddress2 = value; FirePropertyChanges("EWbShipAddress2"); }
        }

        public string EWbShipGSTIN
        {
            get { return ewbShipGSTIN; }
            set { ewbShipGSTIN = value; FirePropertyChanges("EWbShipGSTIN"); }
        }

        public string EWbShipLegalName
        {
            get { return ewbShipLegalName; }
            set { ewbShipLegalName = value; FirePropertyChanges("EWbShipLegalName"); }
        }

        public string EWbShipLocation
        {
            get { return ewbShipLocation; }
            set { ewbShipLocation = value; FirePropertyChanges("EWbShipLocation"); }
        }

        public int EWbShipPin
        {
            get { return ewbShipPin; }
            set { ewbShipPin = value; FirePropertyChanges("EWbShipPin"); }
        }

        public CommonMstData EWbShipStatecode
        {
            get { return ewbShipStatecode; }
            set { ewbShipStatecode = value ?? new CommonMstData(); FirePropertyChanges("EWbShipStatecode"); }
        }

        public string EWbShipTradeName
        {
            get { return ewbShipTradeName; }
            set { ewbShipTradeName = value; FirePropertyChanges("EWbShipTradeName"); }
        }

        public DateTime EWbTrpDocDate
        {
            get { return ewbTrpDocDate; }
            set { ewbTrpDocDate = value; FirePropertyChanges("EWbTrpDocDate"); }
        }

        public string EWbTrpDocNo
        {
            get { return ewbTrpDocNo; }
            set { ewbTrpDocNo = value; FirePropertyChanges("EWbTrpDocNo"); }
        }

        public string EWbTrpId
        {
            get { return ewbTrpId; }
            set { ewbTrpId = value; FirePropertyChanges("EWbTrpId"); }
        }

        public string EWbTrpName
        {
            get { return ewbTrpName; }
            set { ewbTrpName = value; FirePropertyChanges("EWbTrpName"); }
        }

        public string EWbValidTill
        {
            get { return ewbValidTill; }
            set { ewbValidTill = value; FirePropertyChanges("EWbValidTill"); }
        }

        public string EWbVehicleNo
        {
            get { return ewbVehicleNo; }
            set { ewbVehicleNo = value; FirePropertyChanges("EWbVehicleNo"); }
        }

        public CommonMstData EWbVehicleType
        {
            get { return ewbVehicleType; }
            set { ewbVehicleType = value ?? new CommonMstData(); FirePropertyChanges("EWbVehicleType"); }
        }

        public long EditBinId
        {
            get { return editBinId; }
            set { editBinId = value; FirePropertyChanges("EditBinId"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); }
        }

        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value ?? new CommonMstData(); FirePropertyChanges("ExchangeRateType"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value ?? new CommonMstData(); FirePropertyChanges("Executive"); }
        }

        public int FBRCVNo
        {
            get { return fbrcvNo; }
            set { fbrcvNo = value; FirePropertyChanges("FBRCVNo"); }
        }

        public int FMIR
        {
            get { return fmir; }
            set { fmir = value; FirePropertyChanges("FMIR"); }
        }

        public int FPH
        {
            get { return fph; }
            set { fph = value; FirePropertyChanges("FPH"); }
        }

        public int FPHForConfiguration
        {
            get { return fphForConfiguration; }
            set { fphForConfiguration = value; FirePropertyChanges("FPHForConfiguration"); }
        }

        public int GPFDMS
        {
            get { return gpfdms; }
            set { gpfdms = value; FirePropertyChanges("GPFDMS"); }
        }

        public int Import
        {
            get { return import; }
            set { import = value; FirePropertyChanges("Import"); }
        }

        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanges("Inclusive"); }
        }

        public string InvoiceCode
        {
            get { return invoiceCode; }
            set { invoiceCode = value; FirePropertyChanges("InvoiceCode"); }
        }

        public string InvoiceDate
        {
            get { return invoiceDate; }
            set { invoiceDate = value; FirePropertyChanges("InvoiceDate"); }
        }

        public string InvoiceDate_Time
        {
            get { return invoiceDate_Time; }
            set { invoiceDate_Time = value; FirePropertyChanges("InvoiceDate_Time"); }
        }

        public string InvoiceFiscalCode
        {
            get { return invoiceFiscalCode; }
            set { invoiceFiscalCode = value; FirePropertyChanges("InvoiceFiscalCode"); }
        }

        public MstType InvoiceMode
        {
            get { return invoiceMode; }
            set { invoiceMode = value ?? new MstType(); FirePropertyChanges("InvoiceMode"); }
        }

        public string InvoiceNumber
        {
            get { return invoiceNumber; }
            set { invoiceNumber = value; FirePropertyChanges("InvoiceNumber"); }
        }

        public string InvoiceSaleType
        {
            get { return invoiceSaleType; }
            set { invoiceSaleType = value; FirePropertyChanges("InvoiceSaleType"); }
        }

        public string InvoiceTime
        {
            get { return invoiceTime; }
            set { invoiceTime = value; FirePropertyChanges("InvoiceTime"); }
        }

        public int IsCashBill
        {
            get { return isCashBill; }
            set { isCashBill = value; FirePropertyChanges("IsCashBill"); }
        }

        public int IsCashBillForConfiguration
        {
            get { return isCashBillForConfiguration; }
            set { isCashBillForConfiguration = value; FirePropertyChanges("IsCashBillForConfiguration"); }
        }

        public int IsEInvoice
        {
            get { return isEInvoice; }
            set { isEInvoice = value; FirePropertyChanges("IsEInvoice"); }
        }

        public int IsEWaybill
        {
            get { return isEWaybill; }
            set { isEWaybill = value; FirePropertyChanges("IsEWaybill"); }
        }

        public int IsZRA
        {
            get { return isZRA; }
            set { isZRA = value; FirePropertyChanges("IsZRA"); }
        }

        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanges("LRDate"); }
        }

        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanges("LRNo"); }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanges("LastVNo"); }
        }

        public CommonMstData Location
        {
            get { return location; }
            set { location = value ?? new CommonMstData(); FirePropertyChanges("Location"); }
        }

        public CommonMstData LocationForConfiguration
        {
            get { return locationForConfiguration; }
            set { locationForConfiguration = value ?? new CommonMstData(); FirePropertyChanges("LocationForConfiguration"); }
        }

        public CommonMstData LoyalityAccount
        {
            get { return loyalityAccount; }
            set { loyalityAccount = value ?? new CommonMstData(); FirePropertyChanges("LoyalityAccount"); }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanges("MobileNo"); }
        }

        public string MrVNo
        {
            get { return mrVNo; }
            set { mrVNo = value; FirePropertyChanges("MrVNo"); }
        }

        public decimal NewSaleRate
        {
            get { return newSaleRate; }
            set { newSaleRate = value; FirePropertyChanges("NewSaleRate"); }
        }

        public int NonInventory
        {
            get { return nonInventory; }
            set { nonInventory = value; FirePropertyChanges("NonInventory"); }
        }

        public int NonInventoryForConfiguration
        {
            get { return nonInventoryForConfiguration; }
            set { nonInventoryForConfiguration = value; FirePropertyChanges("NonInventoryForConfiguration"); }
        }

        public int OTP
        {
            get { return otp; }
            set { otp = value; FirePropertyChanges("OTP"); }
        }

        public decimal OldSaleRate
        {
            get { return oldSaleRate; }
            set { oldSaleRate = value; FirePropertyChanges("OldSaleRate"); }
        }

        public string PSUser
        {
            get { return psUser; }
            set { psUser = value; FirePropertyChanges("PSUser"); }
        }

        public CommonMstData Party
        {
            get { return party; }
            set { party = value ?? new CommonMstData(); FirePropertyChanges("Party"); }
        }

        public string PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; FirePropertyChanges("PartyAddress1"); }
        }

        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; FirePropertyChanges("PartyAddress2"); }
        }

        public string PartyCity
        {
            get { return partyCity; }
            set { partyCity = value; FirePropertyChanges("PartyCity"); }
        }

        public CommonMstData PartyForConfiguration
        {
            get { return partyForConfiguration; }
            set { partyForConfiguration = value ?? new CommonMstData(); FirePropertyChanges("PartyForConfiguration"); }
        }

        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; FirePropertyChanges("PartyGST"); }
        }

        public string PartyPIN
        {
            get { return partyPIN; }
            set { partyPIN = value; FirePropertyChanges("PartyPIN"); }
        }

        public string PartyState
        {
            get { return partyState; }
            set { partyState = value; FirePropertyChanges("PartyState"); }
        }

        public decimal PartyTurnover
        {
            get { return partyTurnover; }
            set { partyTurnover = value; FirePropertyChanges("PartyTurnover"); }
        }

        public MstType PaymentMode
        {
            get { return paymentMode; }
            set { paymentMode = value ?? new MstType(); FirePropertyChanges("PaymentMode"); }
        }

        public string PendingDate
        {
            get { return pendingDate; }
            set { pendingDate = value; FirePropertyChanges("PendingDate"); }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanges("PendingVNo"); }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value ?? new CommonMstData(); FirePropertyChanges("PriceList"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value ?? new CommonMstData(); FirePropertyChanges("Product"); }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanges("RefBillDate"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanges("RefBillNo"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }

        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; FirePropertyChanges("SerialNo"); }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value ?? new CommonMstData(); FirePropertyChanges("StorageBin"); }
        }

        public CommonMstData StorageBinForConfiguration
        {
            get { return storageBinForConfiguration; }
            set { storageBinForConfiguration = value ?? new CommonMstData(); FirePropertyChanges("StorageBinForConfiguration"); }
        }

        public CommonMstData TCSAccount
        {
            get { return tcsAccount; }
            set { tcsAccount = value ?? new CommonMstData(); FirePropertyChanges("TCSAccount"); }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value ?? new CommonMstData(); FirePropertyChanges("TaxClass"); }
        }

        public CommonMstData TaxClassForConfiguration
        {
            get { return taxClassForConfiguration; }
            set { taxClassForConfiguration = value ?? new CommonMstData(); FirePropertyChanges("TaxClassForConfiguration"); }
        }

        public string TerminalId
        {
            get { return terminalId; }
            set { terminalId = value; FirePropertyChanges("TerminalId"); }
        }

        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanges("TransactedUser"); }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value ?? new CommonMstData(); FirePropertyChanges("Transporter"); }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; FirePropertyChanges("UserName"); }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanges("Vehicle"); }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanges("VoucherNo"); }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value ?? new CommonMstData(); FirePropertyChanges("VoucherType"); }
        }

        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanges("Waybill"); }
        }

        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DueDateAsyyyyMMdd
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }

        public string DeliveryDateAsyyyyMMdd
        {
            get { return deliveryDate.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }

        private void FirePropertyChanges(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // The party's details, discounts and print fields the sales invoice screen reads and sets.
        private readonly AccountingSalesViewModel _viewModel;
        private decimal partyBalance = 0;
        private CommonMstData partyAlias = new CommonMstData();
        private decimal discRate = 0;
        private decimal addlDiscRate = 0;
        private int isBCDBCV = 0;

        public decimal PartyBalance
        {
            get { return partyBalance; }
            set { partyBalance = value; FirePropertyChanges("PartyBalance"); }
        }

        public CommonMstData PartyAlias
        {
            get { return partyAlias; }
            set { partyAlias = value ?? new CommonMstData(); FirePropertyChanges("PartyAlias"); }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanges("DiscRate"); }
        }

        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; FirePropertyChanges("AddlDiscRate"); }
        }

        /// <summary>1: the bill takes the customer's discount by the copied voucher.</summary>
        public int IsBCDBCV
        {
            get { return isBCDBCV; }
            set { isBCDBCV = value; FirePropertyChanges("IsBCDBCV"); }
        }

        public string PartyName { get; set; } = string.Empty;
        public string PartyTIN { get; set; } = string.Empty;
        public string PartyEmail { get; set; } = string.Empty;
        public int PartyCreditDays { get; set; }
        public decimal PartyCreditLimit { get; set; }
        public decimal PartyBillDiscRate { get; set; }
        public int VMSR { get; set; }
        public bool FIFO { get; set; }
        public string ProductName { get; set; } = string.Empty;
        public string VoucherSeriesNo { get; set; } = string.Empty;
        public string DuplicateCopy { get; set; } = string.Empty;
        public bool IsImportPrinting { get; set; }
        public string EInvEComGSTIN { get; set; } = "N";
        public bool IsEwaybillEntered { get; set; }

        /// <summary>
        /// With discount structures on, each row with a product and quantity takes the slab of the
        /// chosen structure for its product that is in force on the voucher date with the largest
        /// quantity not above the row's: a slab rate sets the row's rate, else its per-quantity
        /// discount times the quantity is the row's discount (as on the retail sales header).
        /// </summary>
        public void GetDiscRateUsingDiscStructureProperties()
        {
            if (!LoginUserOptions.EnableDiscStructures || DiscStructure.Id <= 0 || LoginUserSession._discStructureMstDataList == null)
                return;
            foreach (AccountingSalesBodyData data in _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0))
            {
                DiscStructureMstData slab = LoginUserSession._discStructureMstDataList
                    .Where(rd => rd.MstId.Equals(DiscStructure.Id) && rd.ItemId.Equals(data.Product.Id) && rd.EffectiveFrom.Date <= Date.Date && rd.Qty <= data.Qty)
                    .OrderByDescending(rd => rd.Qty).ThenByDescending(rd => rd.EffectiveFrom).FirstOrDefault();
                if (slab == null)
                    continue;
                if (slab.DiscRate > 0)
                    data.DiscRate = slab.DiscRate;
                else
                {
                    data.DiscRate = 0;
                    data.Disc = slab.DiscPerQty * data.Qty;
                }
            }
        }
    }
}
