/*
 * Flattens the line rows in _bodyDataSource into a Products XML element with one ProductsData
 * child per positive quantity. Each child carries the amounts worked out from that quantity:
 * gross, discount, assessable value, VAT, CST and net.
 * GetProductsDataXElementRowWiseForSIOnPacksWiseOrder chooses by IsPacksWiseOrder. It walks either
 * a row's pack-wise allocations and their sizes, or the row's sizes and their allocation balances.
 * GetProductsDataXElementRowWiseForSRAgainstInvoice emits one child per size with a positive Qty.
 * Both methods read header values from _headerData and the ids _menuItemId and _transId, and both
 * write running numbers back onto the rows through RefRowNo and RNo, so building the XML also
 * changes the rows; each call starts its counters from zero, so the numbers it writes do not
 * continue from an earlier call.
 */
using System;
using System.Xml.Linq;
using BrivaVio;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// For a row whose IsPacksWiseOrder is 1, quantities come from
        /// PacksWiseAllocationDataSource: one child per size with positive AllocatedQty, under each
        /// process with positive AllocatedQty. For any other value they come from SizesDataSource:
        /// one child per allocation balance with positive AllocatedQty, under each size with
        /// positive Qty. The row's own Qty only decides whether the row is looked at. The amounts
        /// are priced from the allocated quantities, not from Qty.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSIOnPacksWiseOrder()
        {
            // The root is returned even when nothing qualifies. When every quantity is zero or
            // _bodyDataSource is empty, callers get an empty Products element rather than null.
            XElement element = new XElement("Products");

            // Running number of emitted children across the whole call. It starts at 1 for the
            // first child and is never reset between rows, so RNo values are unique and without
            // gaps within one result.
            int rNo = 0;
            // Counts the rows with positive Qty taken in so far. It drives the guard below and is
            // written both to each such row and to every child's BeatId.
            int refRowNo = 0;
            // Group counter shared by both branches and all rows; its current value goes into
            // DepartmentId. Example: a packs-wise row with two allocated processes gives groups 1
            // and 2, and a following size-wise row with three sizes of positive Qty gives 3, 4 and
            // 5.
            int departmentRef = 0;

            // Rows are visited in list order, and that order fixes every number written below.
            foreach (var row in _bodyDataSource)
            {
                // refRowNo only grows for rows with positive Qty, so this lets at most Count - 1
                // such rows through. With four rows whose Qty values are 5, 0, 3 and 2, the first,
                // third and fourth are taken in as refRowNo goes 1, 2, 3. With four rows that are
                // all positive, the fourth is reached when refRowNo is already 3 and is skipped. A
                // list of one row or none yields no children.
                if (refRowNo < _bodyDataSource.Count - 1)
                {
                    // Rows with zero or negative Qty are skipped entirely and do not use up a
                    // RefRowNo, even when their allocation lists hold positive quantities.
                    if (row.Qty > 0)
                    {
                        refRowNo++;

                        // Written before any child is built, so a row gets a RefRowNo even when
                        // none of its allocations is positive and it produces no children.
                        row.RefRowNo = refRowNo;

                        // Only the exact value 1 selects the packs-wise path; 0 or any other value
                        // goes to the size-wise path below. The flag itself is also copied into
                        // AreaId on every child.
                        if (row.IsPacksWiseOrder == 1)
                        {
                            // Each child built under a process takes that process's
                            // SalesOrderTransId as ProjectId and its AllocatedQty as BED.
                            foreach (var process in row.PacksWiseAllocationDataSource)
                            {
                                // A process with zero or negative AllocatedQty is skipped together
                                // with all its sizes, and it does not advance departmentRef.
                                if (process.AllocatedQty > 0)
                                {
                                    // The group number advances before the sizes are checked. A
                                    // process whose sizes all have zero AllocatedQty still uses up
                                    // a number and leaves a gap in the DepartmentId values of the
                                    // output.
                                    departmentRef++;

                                    // Sizes are read from the process, not from
                                    // row.SizesDataSource, so only the sizes allocated under this
                                    // process are emitted here.
                                    foreach (var size in process.SizesDataSource)
                                    {
                                        // Each size with a positive AllocatedQty becomes exactly
                                        // one ProductsData child.
                                        if (size.AllocatedQty > 0)
                                        {
                                            rNo++;

                                            // Overwritten for every child, so after the loops the
                                            // row holds the RNo of its last child. A row that
                                            // emits nothing keeps whatever RNo it had before the
                                            // call.
                                            row.RNo = rNo;

                                            // Priced from the size's allocated quantity at the
                                            // row's rate. Example: AllocatedQty 10 at Rate 50
                                            // gives a gross of 500.
                                            decimal gross = size.AllocatedQty * row.Rate;

                                            // Not rounded. With DiscRate 10 the 500 above gives a
                                            // discount of 50; fractional rates keep every decimal
                                            // place in Disc and GrossMinusDisc.
                                            decimal discAmount = gross * row.DiscRate / 100;

                                            decimal grossMinusDisc = gross - discAmount;

                                            decimal assValue;

                                            // The header's Inclusive flag applies to every row of
                                            // the call. When it is off, the discounted gross is
                                            // itself the taxable base. When it is on, tax is
                                            // backed out by dividing by 100 plus both tax rates.
                                            // Example with 450 discounted gross, VATRate 5 and
                                            // CSTRate 0: exclusive gives 450, inclusive gives
                                            // 45000 / 105 = 428.571428..., left unrounded.
                                            if (!_headerData.Inclusive)
                                                assValue = grossMinusDisc;
                                            else
                                                assValue = ((gross - discAmount) * 100) / (100 + row.VATRate + row.CSTRate);

                                            // Math.Round on a decimal to two places rounds halves
                                            // to even, so 0.125 becomes 0.12 and 0.135 becomes
                                            // 0.14. In the inclusive example, 428.571428... at 5
                                            // percent is 21.428571..., which rounds to 21.43; the
                                            // exclusive 450 gives exactly 22.50.
                                            decimal vAT = Math.Round(((assValue * row.VATRate) / 100), 2);
                                            // CST is rounded on its own before being added. Net
                                            // can therefore differ by a cent from what rounding
                                            // the combined tax once would give.
                                            decimal cST = Math.Round(((assValue * row.CSTRate) / 100), 2);

                                            // Adds the unrounded assessable value to the two
                                            // rounded taxes and rounds the sum. In the inclusive
                                            // example 428.571428... + 21.43 + 0 = 450.001428...,
                                            // so Net is 450.00 while AssVal keeps its long
                                            // fraction. The exclusive example gives 450 + 22.50 =
                                            // 472.50.
                                            decimal net = Math.Round((assValue + vAT + cST), 2);

                                            // XAttribute throws ArgumentNullException on a null
                                            // value, so a null Narration1 or LineInfo stops the
                                            // whole build. A null Product, ContraAccount, Unit,
                                            // FreeUnit, Executive, SizeSet or Color, or a null
                                            // header Location, Agent, Transporter, Division or
                                            // StorageBin, throws when its Id is read. Attribute
                                            // names must stay distinct, because adding a second
                                            // attribute with the same name to one element throws.
                                            // In this branch BEDRate holds row.NoofPacks,
                                            // ProfitCentreId holds the size's PlanningPendingId
                                            // and RouteId holds the row's SizeSet id.
                                            XElement productsDataRow = new XElement("ProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),                                                  //0
                                                new XAttribute("TransId", _transId),                                                        //1
                                                new XAttribute("RNo", rNo),                                                                 //2
                                                new XAttribute("PendingId", size.PendingId),                                                //3
                                                new XAttribute("ProductId", row.Product.Id),                                                //4
                                                new XAttribute("ContraAccountId", row.ContraAccount.Id),                                    //6
                                                new XAttribute("UnitId", row.Unit.Id),                                                      //7
                                                new XAttribute("Qty", size.AllocatedQty),                                                   //8
                                                new XAttribute("CF", row.CF),                                                               //9
                                                new XAttribute("FreeUnitId", row.FreeUnit.Id),                                               //10
                                                new XAttribute("FreeCF", row.FreeCF),                                                        //11
                                                new XAttribute("FreeQty", row.FreeQty),                                                     //12
                                                new XAttribute("MRP", 0),                                                                   //13
                                                new XAttribute("MRPAmount", 0),                                                             //14
                                                new XAttribute("Rate", row.Rate),                                                           //15
                                                new XAttribute("Gross", gross),                                                             //16
                                                new XAttribute("DiscRate", row.DiscRate),                                                   //17
                                                new XAttribute("Disc", discAmount),                                                         //18
                                                new XAttribute("AddlDiscRate", 0),                                                          //19
                                                new XAttribute("AddlDisc", 0),                                                              //20
                                                new XAttribute("GrossMinusDisc", grossMinusDisc),                                           //21
                                                new XAttribute("AssVal", assValue),                                                         //22
                                                new XAttribute("ServiceTaxRate", 0),                                                        //23
                                                new XAttribute("ServiceTax", 0),                                                            //24
                                                new XAttribute("BEDRate", row.NoofPacks),                                                           //25
                                                new XAttribute("BED", process.AllocatedQty),                                                           //26
                                                new XAttribute("EdCessRate", 0),                                                            //27
                                                new XAttribute("EdCess", 0),                                                                //28
                                                new XAttribute("SHEdCessRate", 0),                                                          //29
                                                new XAttribute("SHEdCess", 0),                                                              //30
                                                new XAttribute("CSTRate", row.CSTRate),                                                     //31
                                                new XAttribute("CST", cST),                                                                 //32
                                                new XAttribute("VATRate", row.VATRate),                                                     //33
                                                new XAttribute("VAT", vAT),                                                                 //34
                                                new XAttribute("Net", net),                                                                 //35
                                                new XAttribute("LocationId", _headerData.Location.Id),                                         //36
                                                new XAttribute("WarehouseId", 0),                                                           //37
                                                new XAttribute("AgentId", _headerData.Agent.Id),                                               //38
                                                new XAttribute("TransporterId", _headerData.Transporter.Id),                                           //39
                                                new XAttribute("ExecutiveId", row.Executive.Id),                                               //40
                                                new XAttribute("DepartmentId", departmentRef),                                              //41
                                                new XAttribute("DivisionId", _headerData.Division.Id),                                           //42
                                                new XAttribute("ProjectId", process.SalesOrderTransId),                                     //43
                                                new XAttribute("ProfitCentreId", size.PlanningPendingId),                                                  //44
                                                new XAttribute("CostCentreId", 0),                                                          //45
                                                new XAttribute("BinId", _headerData.StorageBin.Id),                                      //46
                                                new XAttribute("AreaId", row.IsPacksWiseOrder),                                                  //47
                                                new XAttribute("BeatId", refRowNo),                                                         //48 
                                                new XAttribute("RouteId", row.SizeSet.Id),                                                       //49
                                                new XAttribute("LineInfo", row.LineInfo),                                                   //50
                                                new XAttribute("SizeId", size.Size.Id),                                                         //51
                                                new XAttribute("ColorId", row.Color.Id),                                                        //52
                                                new XAttribute("DueDate", row.DeliveryDate),                                                 //53
                                                new XAttribute("Narration1", row.Narration1),                                               //54
                                                new XAttribute("Narration2", string.Empty),                                                 //55
                                                new XAttribute("Narration3", string.Empty),                                                 //56
                                                new XAttribute("Narration4", string.Empty),                                                 //57
                                                new XAttribute("Narration5", string.Empty),                                                 //58
                                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),                               //59
                                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),                               //60
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),                               //61
                                                new XAttribute("CustomsDutyRate", 0),                                                       //62
                                                new XAttribute("CustomsDuty", 0),                                                           //63
                                                new XAttribute("AddlDutyRate", 0),                                                          //64
                                                new XAttribute("AddlDuty", 0),                                                              //65
                                                new XAttribute("TypeId", 0),                                                                //68
                                                new XAttribute("SubTypeId", 0),                                                             //69
                                                new XAttribute("StyleId", 0),                                                               //70
                                                new XAttribute("VariantId", 0),                                                             //71
                                                new XAttribute("MarginRate", 0),                                                            //72
                                                new XAttribute("SDiscRate", 0),                                                              //73
                                                new XAttribute("RackId", 0),                                                                //74
                                                new XAttribute("StyleNo", string.Empty),                                                    //75
                                                new XAttribute("UPLUG", 0)                                                                 //76
                                                );

                                            // Children are appended as they are built, so document
                                            // order follows row, then process, then size, matching
                                            // the rising RNo.
                                            element.Add(productsDataRow);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Size-wise path: the row's own sizes are the groups and each size's
                            // allocation balances are the leaves, whereas the packs-wise path
                            // nests sizes under processes.
                            foreach (var size in row.SizesDataSource)
                            {
                                // The group test here uses the size's Qty, not an allocated
                                // quantity. A size with positive Qty but no positive balance still
                                // advances departmentRef and produces no child.
                                if (size.Qty > 0)
                                {
                                    departmentRef++;

                                    // Each balance with positive AllocatedQty becomes one child.
                                    // Its SalesOrderTransId and PlanningPendingId go to ProjectId
                                    // and ProfitCentreId, while PendingId comes from the enclosing
                                    // size.
                                    foreach (var balance in size.AllocationDataSource)
                                    {
                                        if (balance.AllocatedQty > 0)
                                        {
                                            // Uses the same rNo sequence as the packs-wise branch,
                                            // so a list that mixes both kinds of row still gets
                                            // one continuous RNo series.
                                            rNo++;

                                            row.RNo = rNo;

                                            // Priced from the balance's AllocatedQty rather than
                                            // from size.Qty. If the balances under a size add up
                                            // to more or less than its Qty, the priced total
                                            // follows the balances.
                                            decimal gross = balance.AllocatedQty * row.Rate;

                                            decimal discAmount = gross * row.DiscRate / 100;

                                            decimal grossMinusDisc = gross - discAmount;

                                            decimal assValue;

                                            // Same tax base rule as the packs-wise branch:
                                            // exclusive uses the discounted gross, inclusive
                                            // divides it by 100 plus VATRate plus CSTRate.
                                            if (!_headerData.Inclusive)
                                                assValue = grossMinusDisc;
                                            else
                                                assValue = ((gross - discAmount) * 100) / (100 + row.VATRate + row.CSTRate);

                                            // Each tax is rounded to two places with halves going
                                            // to even, and net then rounds their sum with the
                                            // unrounded assessable value. The same formula also
                                            // appears in the packs-wise branch and in
                                            // GetProductsDataXElementRowWiseForSRAgainstInvoice.
                                            decimal vAT = Math.Round(((assValue * row.VATRate) / 100), 2);
                                            decimal cST = Math.Round(((assValue * row.CSTRate) / 100), 2);

                                            decimal net = Math.Round((assValue + vAT + cST), 2);

                                            // Same attribute layout as the packs-wise child,
                                            // except that Qty is the balance's AllocatedQty,
                                            // BEDRate and BED are zero, and ProjectId and
                                            // ProfitCentreId come from the balance. The three Date
                                            // attributes each read DateTime.Now separately and
                                            // format it as yyyy-MM-dd in local time. A build that
                                            // runs across midnight can therefore give different
                                            // dates within one row or between rows.
                                            XElement productsDataRow = new XElement("ProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),                                                  //0
                                                new XAttribute("TransId", _transId),                                                        //1
                                                new XAttribute("RNo", rNo),                                                                 //2
                                                new XAttribute("PendingId", size.PendingId),                                                //3
                                                new XAttribute("ProductId", row.Product.Id),                                                  //4
                                                new XAttribute("ContraAccountId", row.ContraAccount.Id),                                       //6
                                                new XAttribute("UnitId", row.Unit.Id),                                                      //7
                                                new XAttribute("Qty", balance.AllocatedQty),                                                  //8
                                                new XAttribute("CF", row.CF),                                                                  //9
                                                new XAttribute("FreeUnitId", row.FreeUnit.Id),                                               //10
                                                new XAttribute("FreeCF", row.FreeCF),                                                        //11
                                                new XAttribute("FreeQty", row.FreeQty),                                                     //12
                                                new XAttribute("MRP", 0),                                                                   //13
                                                new XAttribute("MRPAmount", 0),                                                             //14
                                                new XAttribute("Rate", row.Rate),                                                           //15
                                                new XAttribute("Gross", gross),                                                             //16
                                                new XAttribute("DiscRate", row.DiscRate),                                                  //17
                                                new XAttribute("Disc", discAmount),                                                         //18
                                                new XAttribute("AddlDiscRate", 0),                                                          //19
                                                new XAttribute("AddlDisc", 0),                                                              //20
                                                new XAttribute("GrossMinusDisc", grossMinusDisc),                                           //21
                                                new XAttribute("AssVal", assValue),                                                         //22
                                                new XAttribute("ServiceTaxRate", 0),                                                        //23
                                                new XAttribute("ServiceTax", 0),                                                            //24
                                                new XAttribute("BEDRate", 0),                                                               //25
                                                new XAttribute("BED", 0d),                                                                   //26
                                                new XAttribute("EdCessRate", 0),                                                            //27
                                                new XAttribute("EdCess", 0),                                                                //28
                                                new XAttribute("SHEdCessRate", 0),                                                          //29
                                                new XAttribute("SHEdCess", 0),                                                              //30
                                                new XAttribute("CSTRate", row.CSTRate),                                                     //31
                                                new XAttribute("CST", cST),                                                                 //32
                                                new XAttribute("VATRate", row.VATRate),                                                     //33
                                                new XAttribute("VAT", vAT),                                                                 //34
                                                new XAttribute("Net", net),                                                                 //35
                                                new XAttribute("LocationId", _headerData.Location.Id),                                         //36
                                                new XAttribute("WarehouseId", 0),                                                           //37
                                                new XAttribute("AgentId", _headerData.Agent.Id),                                               //38
                                                new XAttribute("TransporterId", _headerData.Transporter.Id),                                           //39
                                                new XAttribute("ExecutiveId", row.Executive.Id),                                               //40
                                                new XAttribute("DepartmentId", departmentRef),                                              //41
                                                new XAttribute("DivisionId", _headerData.Division.Id),                                           //42
                                                new XAttribute("ProjectId", balance.SalesOrderTransId),                                     //43
                                                new XAttribute("ProfitCentreId", balance.PlanningPendingId),                                             //44
                                                new XAttribute("CostCentreId", 0),                                                          //45
                                                new XAttribute("BinId", _headerData.StorageBin.Id),                                      //46
                                                new XAttribute("AreaId", row.IsPacksWiseOrder),                                                  //47
                                                new XAttribute("BeatId", refRowNo),                                                         //48 
                                                new XAttribute("RouteId", row.SizeSet.Id),                                                       //49
                                                new XAttribute("LineInfo", row.LineInfo),                                                   //50
                                                new XAttribute("SizeId", size.Size.Id),                                                         //51
                                                new XAttribute("ColorId", row.Color.Id),                                                        //52
                                                new XAttribute("DueDate", row.DeliveryDate),                                                 //53
                                                new XAttribute("Narration1", row.Narration1),                                               //54
                                                new XAttribute("Narration2", string.Empty),                                                 //55
                                                new XAttribute("Narration3", string.Empty),                                                 //56
                                                new XAttribute("Narration4", string.Empty),                                                 //57
                                                new XAttribute("Narration5", string.Empty),                                                 //58
                                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),                               //59
                                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),                               //60
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),                               //61
                                                new XAttribute("CustomsDutyRate", 0),                                                       //62
                                                new XAttribute("CustomsDuty", 0),                                                           //63
                                                new XAttribute("AddlDutyRate", 0),                                                          //64
                                                new XAttribute("AddlDuty", 0),                                                              //65
                                                new XAttribute("TypeId", 0),                                                                //68
                                                new XAttribute("SubTypeId", 0),                                                             //69
                                                new XAttribute("StyleId", 0),                                                               //70
                                                new XAttribute("VariantId", 0),                                                             //71
                                                new XAttribute("MarginRate", 0),                                                            //72
                                                new XAttribute("SDiscRate", 0),                                                              //73
                                                new XAttribute("RackId", 0),                                                                //74
                                                new XAttribute("StyleNo", string.Empty),                                                    //75
                                                new XAttribute("UPLUG", 0)                                                                 //76
                                                );

                                            // Appended in build order, so these children follow
                                            // row, size and balance order.
                                            element.Add(productsDataRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // By this point every admitted row already carries its RefRowNo, and every row that
            // emitted a child carries the RNo of that last child.
            return element;
        }

        /// <summary>
        /// Emits one ProductsData child per size with positive Qty, priced directly from that Qty,
        /// with no packs-wise path and no allocation lists. Compared with the first method,
        /// PendingId comes from the size's AgainstRNo and DueDate is stamped with today's date. The
        /// free-quantity, agent, transporter, department, project, profit-centre and area slots are
        /// left at 0.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSRAgainstInvoice()
        {
            // Returned as an empty Products element when no size has a positive Qty.
            XElement element = new XElement("Products");

            // One number per emitted child, continuous across rows and starting at 1.
            int rNo = 0;
            // Counts every row admitted, whatever its Qty; it is written to RefRowNo and to each
            // child's BeatId.
            int refRowNo = 0;

            foreach (var row in _bodyDataSource)
            {
                // Here refRowNo grows for every row, so this guard lets exactly the first Count -
                // 1 rows through and always leaves out the last row. Example: with three rows, the
                // first two pass as refRowNo becomes 1 then 2, and the third fails 2 < 2.
                if (refRowNo < _bodyDataSource.Count - 1)
                {
                    refRowNo++;

                    // This method has no row-level Qty test, so each admitted row gets a RefRowNo
                    // even when all its sizes have zero Qty.
                    row.RefRowNo = refRowNo;

                    // Sizes are read straight from the row, and each size with a positive Qty
                    // becomes one child.
                    foreach (var size in row.SizesDataSource)
                    {
                        if (size.Qty > 0)
                        {
                            rNo++;

                            // The row ends up holding the number of its last child; a row without
                            // any positive size keeps its earlier RNo.
                            row.RNo = rNo;

                            // Example: Qty 4 at Rate 125 gives a gross of 500. With DiscRate 10
                            // that gives Disc 50 and GrossMinusDisc 450.
                            decimal gross = size.Qty * row.Rate;

                            decimal discAmount = gross * row.DiscRate / 100;

                            decimal grossMinusDisc = gross - discAmount;

                            decimal assValue;

                            // Uses the same exclusive or inclusive choice from the header as the
                            // first method, applied to every row of the call.
                            if (!_headerData.Inclusive)
                                assValue = grossMinusDisc;
                            else
                                assValue = ((gross - discAmount) * 100) / (100 + row.VATRate + row.CSTRate);

                    // Rounded to two places with halves to even. With AssVal 450 and VATRate 12.5,
                    // the VAT of 56.25 is already exact; with CSTRate 0, the CST is 0.
                    decimal vAT = Math.Round(((assValue*row.VATRate)/100),2);
                    decimal cST = Math.Round(((assValue * row.CSTRate)/100),2);

                    // Rounds the unrounded AssVal plus the two rounded taxes; continuing the
                    // example, 450 + 56.25 + 0 gives a Net of 506.25.
                    decimal net = Math.Round((assValue + vAT + cST),2);

                    // BeatId carries refRowNo and RouteId the row's SizeSet id, as in the first
                    // method. BEDRate and BED are given as double zeros and the customs values as
                    // decimal zeros. These serialize as "0", the same as the integer zeros.
                    XElement productsDataRow = new XElement("ProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),                                                  //0
                                                new XAttribute("TransId", _transId),                                                        //1
                                                new XAttribute("RNo", rNo),                                                                 //2
                                                new XAttribute("PendingId", size.AgainstRNo),                                                //3
                                                new XAttribute("ProductId", row.Product.Id),                                                //4
                                                new XAttribute("ContraAccountId", row.ContraAccount.Id),                                    //6
                                                new XAttribute("UnitId", row.Unit.Id),                                                      //7
                                                new XAttribute("Qty", size.Qty),                                                            //8
                                                new XAttribute("CF", row.CF),                                                               //9
                                                new XAttribute("FreeUnitId", 0),                         //10
                                                new XAttribute("FreeCF", 0),                                  //11
                                                new XAttribute("FreeQty", 0),                               //12
                                                new XAttribute("MRP", 0),                                                                   //13
                                                new XAttribute("MRPAmount", 0),                                                             //14
                                                new XAttribute("Rate", row.Rate),                                                           //15
                                                new XAttribute("Gross", gross),                                                             //16
                                                new XAttribute("DiscRate", row.DiscRate),                                                  //17
                                                new XAttribute("Disc", discAmount),                                                         //18
                                                new XAttribute("AddlDiscRate", 0),                                                          //19
                                                new XAttribute("AddlDisc", 0),                                                              //20
                                                new XAttribute("GrossMinusDisc", grossMinusDisc),                                           //21
                                                new XAttribute("AssVal", assValue),                                                         //22
                                                new XAttribute("ServiceTaxRate", 0),                                                        //23
                                                new XAttribute("ServiceTax", 0),                                                            //24
                                                new XAttribute("BEDRate", 0d),                                                               //25
                                                new XAttribute("BED", 0d),                                                                   //26
                                                new XAttribute("EdCessRate", 0),                                                            //27
                                                new XAttribute("EdCess", 0),                                                                //28
                                                new XAttribute("SHEdCessRate", 0),                                                          //29
                                                new XAttribute("SHEdCess", 0),                                                              //30
                                                new XAttribute("CSTRate", row.CSTRate),                                                     //31
                                                new XAttribute("CST", cST),                                                                 //32
                                                new XAttribute("VATRate", row.VATRate),                                                     //33
                                                new XAttribute("VAT", vAT),                                                                 //34
                                                new XAttribute("Net", net),                                                                 //35
                                                new XAttribute("LocationId", _headerData.Location.Id),                                         //36
                                                new XAttribute("WarehouseId", 0),                                                           //37
                                                new XAttribute("AgentId", 0),                                               //38
                                                new XAttribute("TransporterId", 0),                                           //39
                                                new XAttribute("ExecutiveId", row.Executive.Id),                                            //40
                                                new XAttribute("DepartmentId", 0),                                             //41
                                                new XAttribute("DivisionId", _headerData.Division.Id),                                           //42
                                                new XAttribute("ProjectId", 0),                                     //43
                                                new XAttribute("ProfitCentreId", 0),                                          //44
                                                new XAttribute("CostCentreId", 0),                                                          //45
                                                new XAttribute("BinId", _headerData.StorageBin.Id),                                      //46
                                                new XAttribute("AreaId", 0),                                                  //47
                                                new XAttribute("BeatId", refRowNo),                                                         //48 
                                                new XAttribute("RouteId", row.SizeSet.Id),                                                       //49
                                                new XAttribute("LineInfo", row.LineInfo),                                                   //50
                                                new XAttribute("SizeId", size.Size.Id),                                                         //51
                                                new XAttribute("ColorId", row.Color.Id),                                                        //52
                                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),                                                   //53
                                                new XAttribute("Narration1", row.Narration1),                                               //54
                                                new XAttribute("Narration2", string.Empty),                                                 //55
                                                new XAttribute("Narration3", string.Empty),                                                 //56
                                                new XAttribute("Narration4", string.Empty),                                                 //57
                                                new XAttribute("Narration5", string.Empty),                                                 //58
                                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),                               //59
                                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),                               //60
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),                               //61
                                                new XAttribute("CustomsDutyRate", 0m),                                                       //62
                                                new XAttribute("CustomsDuty", 0m),                                                           //63
                                                new XAttribute("AddlDutyRate", 0m),                                                          //64
                                                new XAttribute("AddlDuty", 0m),                                                              //65
                                                new XAttribute("TypeId", 0),                                                                //68
                                                new XAttribute("SubTypeId", 0),                                                             //69
                                                new XAttribute("StyleId", 0),                                                               //70
                                                new XAttribute("VariantId", 0),                                                             //71
                                                new XAttribute("MarginRate", 0),                                                            //72
                                                new XAttribute("SDiscRate", 0),                                                             //73
                                                new XAttribute("RackId", 0),                                                                //74
                                                new XAttribute("StyleNo", string.Empty),                                                    //75
                                                new XAttribute("UPLUG", 0)                                                                  //76
                                                );

                    // Appended in size order within each row, so document order matches the rising
                    // RNo.
                    element.Add(productsDataRow);
                        }
                    }
                }
            }
            // The rows' RefRowNo and RNo have already been updated by the time the root is
            // returned.
            return element;
        }
    }
}
