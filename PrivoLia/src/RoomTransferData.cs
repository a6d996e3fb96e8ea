/*
 * Holds the charges of a room transfer as bindable properties and recalculates the figures that
 * depend on them whenever one is assigned. Each setter stores its field and calls
 * FirePropertyChanged. That method raises PropertyChanged and then runs a branch chosen by the
 * property name. Branches assign further properties through their setters, so one edit cascades
 * through per-day figures, day totals, taxes, FinalAmount and the split into Balance, Refund and
 * Payment. The private helpers compute assessable values and totals from the fields and read the
 * Inclusive flag from the view model's header data. The view model passed to the constructor is
 * called back for tax rates, rent, day counts and the posting side, and ListHelper supplies the
 * server date and time and the charge lookups.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Holds the figures for moving a guest between rooms. Unprefixed members describe the old room
    /// over EffectiveCheckIndays; members starting with Avail describe the new room over
    /// EffectiveDays. FinalAmount joins both totals, and Balance, Refund and Payment split it
    /// against the advance, cash and card. All recalculation is driven from the setters through
    /// FirePropertyChanged.
    /// </summary>
    public class RoomTransferData : INotifyPropertyChanged
    {
        /// <summary>
        /// The event starts with an empty handler, so raising it needs no subscriber. Only code
        /// inside this class could set it back to null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged =
                        delegate (object c, PropertyChangedEventArgs g)
                        {
                        };

        /// <summary>
        /// Dates and times come from the server through ListHelper and replace the local-clock
        /// field defaults. They are written straight to the fields, so no notifications or
        /// recalculations run during construction.
        /// </summary>
        public RoomTransferData(RoomTransferViewModel viewModel)
        {
            // The view model is kept for the life of the object. Several branches call into it,
            // and the helpers read _viewModel._headerData.Inclusive from it, so it is stored
            // before anything else.
            _viewModel = viewModel;
            // One ListHelper serves every later lookup: the complimentary amount, the extra-person
            // and extra-bed charges. It is created here, before any setter can run a branch that
            // needs it.
            lh = new ListHelper();
            // The server date is fetched once and written to all three date fields, so the
            // transfer date, check-out date and intermediate date start on the same day.
            DateTime today = lh.GetServerDate();
            this.date = today;
            this.checkOutDate = today;
            this.intermediateDate = today;
            // One server time string is used for both times, so the check-out time and the
            // intermediate time start equal. Like the dates, they are written to the fields, which
            // skips the setters.
            string time = lh.GetServerTime();
            this.checkOutTime = time;
            this.intermediateTime = time;
        }

        /// <summary>
        /// Every setter ends here, and nothing compares the old and new values. So each assignment
        /// raises PropertyChanged and reruns its branch below even when the value has not changed.
        /// Branches assign other properties through their setters, which re-enter this method. A
        /// chain ends only at a property with no branch, or at a branch that hitDisc blocks.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name does nothing here, neither the event nor a recalculation.
                // Every setter passes its own literal name, so this only matters for outside
                // callers.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the recalculation. A handler therefore sees the
                    // new value while the figures derived from it still hold their old values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Reference-typed properties are never left null. A null assignment is
                    // announced first, then replaced by an empty instance, which is announced
                    // again. Later code reads .Id and .BaseData from these without checking.
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            // The replacement goes through the setter, so this method runs again
                            // with the same name. On that second pass the field is no longer null
                            // and the branch does nothing, so the chain ends after two events.
                            this.Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (this.RoomType == null)
                        {
                            this.RoomType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (this.TaxClass == null)
                        {
                            this.TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (this.Currency == null)
                        {
                            this.Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AvailTaxClass")
                    {
                        if (this.AvailTaxClass == null)
                        {
                            this.AvailTaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Purpose")
                    {
                        if (this.Purpose == null)
                        {
                            this.Purpose = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (this.Party == null)
                        {
                            this.Party = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Gender")
                    {
                        if (this.Gender == null)
                        {
                            this.Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AdvanceAccount")
                    {
                        if (this.AdvanceAccount == null)
                        {
                            this.AdvanceAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (this.CashAccount == null)
                        {
                            this.CashAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "AvailRoom")
                    {
                        if (this.AvailRoom == null)
                        {
                            this.AvailRoom = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (this.CardAccount == null)
                        {
                            this.CardAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if (this.IncomeAccount == null)
                        {
                            this.IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RSIncomeAccount")
                    {
                        if (this.RSIncomeAccount == null)
                        {
                            this.RSIncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (this.CustomerAccount == null)
                        {
                            // Assigning null here runs this branch again for the placeholder, and
                            // that inner pass does the registration lookup. The outer pass then
                            // continues below and does the lookup a second time, so GSTNumber is
                            // written twice.
                            this.CustomerAccount = new PartyMstData();
                        }

                        if (CustomerAccount != null)
                        {
                            // This runs on every assignment, the empty placeholder included, so
                            // GSTNumber is replaced from the account's registration details
                            // whenever the customer account changes.
                            AccountRegistrationInfoData detail = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(this.CustomerAccount.BaseData.Id);
                            // GSTNumber has no branch of its own, so this assignment raises its
                            // event and ends the chain.
                            this.GSTNumber = detail.GST;
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (this.PriceList == null)
                        {
                            this.PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IdProof")
                    {
                        if (this.IdProof == null)
                        {
                            this.IdProof = new CommonMstData();
                        }
                    }
                    else if (propertyName == "OccupancyType")
                    {
                        if (this.OccupancyType == null)
                        {
                            this.OccupancyType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoomPlanning")
                    {
                        if (this.RoomPlanning == null)
                        {
                            this.RoomPlanning = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AvailOccupancyType")
                    {
                        if (this.AvailOccupancyType == null)
                        {
                            // Assigning null runs this branch once for the placeholder through the
                            // nested setter and once more when the outer pass continues. The rent
                            // reload below therefore happens twice in that case.
                            this.AvailOccupancyType = new CommonMstData();
                        }
                        // A new occupancy type reloads the new room's rent for the current
                        // AvailRoomType through the view model.
                        _viewModel.SetAvailRoomRentOnPriceListChanged(this.AvailRoomType);
                    }
                    else if (propertyName == "AvailRoomPlanning")
                    {
                        if (this.AvailRoomPlanning == null)
                        {
                            this.AvailRoomPlanning = new CommonMstData();
                        }

                        // The complimentary amount is a per-day figure looked up by the planning's
                        // Id. AvailComplimentaryAmount has no branch, so its value reaches the new
                        // room's totals only through the AssVal assignment below.
                        this.AvailComplimentaryAmount =  lh.GetComplimentaryAmountByRoomPlanningMst(this.AvailRoomPlanning.Id);

                        // GetAssessableValue does not read the complimentary amount. The AssVal
                        // branch adds it to the per-day total, and that is why AssVal is set after
                        // the lookup.
                        decimal assVal = GetAssessableValue();

                        // AssVal holds the rounded figure; its branch recomputes the unrounded
                        // value itself before working out taxes and totals.
                        this.AssVal = Math.Round(assVal,2);
                        
                    }

                    else if (propertyName == "Room")
                    {
                        if (this.Room == null)
                        {
                            this.Room = new CommonMstData();
                        }
                    }
                    else if (propertyName == "EffectiveCheckIndays")
                    {
                        // The day totals are per-day figures times the days in the old room: a
                        // rent of 2500 over 3 days is 7500. The guest charge goes the other way,
                        // from total to per day, and is skipped at zero days so the division
                        // cannot throw. FromAssVal is set last, which recomputes the taxes and the
                        // per-day total.
                        this.RoomRent = roomRentPerDay * effectiveCheckIndays;
                        // RoomRent has already run GetTotalAmount through its own branch, before
                        // Disc and FinalDisc were updated. Disc and FinalDisc have no branch. The
                        // TotalAmountPerDay branch, reached later through FromAssVal, then
                        // replaces TotalAmount with the per-day total times the days.
                        this.Disc = discPerDay * effectiveCheckIndays;
                        this.FinalDisc = finalDiscPerDay * effectiveCheckIndays;
                        if (EffectiveCheckIndays > 0)
                            this.GuestChargePerDay = guestCharge / effectiveCheckIndays;
                        this.FromAssVal = GetFromRoomAssessableValue();
                    }
                    else if (propertyName == "RoomRentPerDay")
                    {
                        // RoomRent's branch runs GetTotalAmount on the stored totals. The
                        // FromAssVal step below then replaces TotalAmount through
                        // TotalAmountPerDay, using the per-day figures.
                        this.RoomRent = roomRentPerDay * effectiveCheckIndays;

                        // The posting side is decided again whenever the old room's rent per day
                        // changes, as it is for the new room.
                        this._viewModel.CheckWhetherToPostToFromRoomOrToRoom();

                        // FromAssVal recomputes both per-day taxes from the new rent. The STPerDay
                        // and LuxuryTaxPerDay branches multiply them into the ST and LuxuryTax
                        // totals before the per-day total is rebuilt.
                        this.FromAssVal = GetFromRoomAssessableValue();
                    }
                    else if (propertyName == "DiscPerDay")
                    {
                        this.Disc = discPerDay * effectiveCheckIndays;

                        // With inclusive rates the discount comes off before service tax is
                        // divided out. A rent of 2360, a discount of 236 and stRate 18 give 2124 *
                        // 100 / 118 = 1800.
                        this.FromAssVal = GetFromRoomAssessableValue();
                    }

                    else if (propertyName == "STPerDay")
                    {
                        // ST has no branch, so the chain ends here. With 324 per day over 3 days,
                        // ST is 972.
                        this.ST = stPerDay * effectiveCheckIndays;
                    }
                    else if (propertyName == "LuxuryTaxPerDay")
                    {
                        // LuxuryTax has no branch either. With 240 per day over 3 days, LuxuryTax
                        // is 720.
                        this.LuxuryTax = luxuryTaxPerDay * effectiveCheckIndays;
                    }
                    else if (propertyName.Equals("FinalDiscRate"))
                    {
                        // This is a percentage of the old room's rent per day, not rounded: 10
                        // percent of 2000 is 200, which the FinalDiscPerDay branch multiplies by
                        // the days.
                        this.FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                    }
                    else if (propertyName.Equals("FinalDiscPerDay"))
                    {
                        this.FinalDisc = finalDiscPerDay * effectiveCheckIndays;
                        // FinalDisc has no branch. The per-day total subtracts finalDiscPerDay, so
                        // a per-day final discount of 200 lowers the per-day total by 200 and,
                        // through TotalAmountPerDay, TotalAmount by 200 times the check-in days.
                        this.TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("GuestChargePerDay"))
                    {
                        // The per-day guest charge is added into the old room's per-day total.
                        // That total then rebuilds FinalAmount and TotalAmount.
                        this.TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("EPCharges") || propertyName.Equals("EBCharges"))
                    {
                        // Extra-person and extra-bed charges are per-day amounts in the per-day
                        // total. Only these charge properties start the recalculation; the old
                        // room's ExtraPersons and ExtraBeds counts have no branch.
                        this.TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("TotalAmountPerDay"))
                    {
                        // A per-day total of 3024 over 3 days gives 9072.
                        this.FinalAmount = totalAmountPerDay * effectiveCheckIndays + this.availTotalAmount;
                        // FinalAmount is set first and has no branch. TotalAmount's branch then
                        // splits FinalAmount against the payments, so it sees the new FinalAmount.
                        // A per-day total of 3024 over 3 days plus a new-room total of 8048 gives
                        // FinalAmount 17120.
                        this.TotalAmount = totalAmountPerDay * effectiveCheckIndays;
                    }
                    else if (propertyName == "FromAssVal")
                    {
                        // With the option on, service tax is charged on the full rent per day.
                        // With it off, it is charged on the assessable value, which is after the
                        // discount and, with inclusive rates, net of service tax. It is not
                        // rounded here, unlike on the new-room side.
                        if (LoginUserOptions.DoNotConsiderDiscountForGST) 
                            this.STPerDay = roomRentPerDay * stRate / 100;
                        else
                        this.STPerDay = fromAssVal * stRate / 100;

                        // For the old room the luxury tax base never deducts the discount. With
                        // inclusive rates it divides out only luxuryTaxRate, and with exclusive
                        // rates it is the rent per day.
                        decimal LassVal = GetFromRoomAssessableValueForLT();

                        // Luxury tax is rounded to 2 places. An inclusive rent of 2240 at 12
                        // percent gives a base of 2000 and 240.00 per day.
                        this.LuxuryTaxPerDay = Math.Round(LassVal * luxuryTaxRate / 100, 2);
                        // This is set after both taxes, so the per-day total includes them when
                        // rates are exclusive.
                        this.TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("Grace"))
                    {
                        // Outside edit mode, a new grace value makes the view model recount the
                        // days. In edit mode the days already set are kept.
                        if (!_viewModel._editMode)
                        {
                            _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
                        }
                    }
                    else if (propertyName == "RoomRent" || propertyName == "ServicesAmount")
                    {
                        // GetTotalAmount reads the stored totals. RoomRent 7500, Disc 750,
                        // GuestCharge 0, ST 810 and no extras give TotalAmount 7560. FinalAmount
                        // is that plus the new room's total.
                        GetTotalAmount();
                    }
                    else if (propertyName.Equals("GuestCharge"))
                    {
                        // At zero days the previous per-day guest charge is kept.
                        if (EffectiveCheckIndays > 0)
                            this.GuestChargePerDay = guestCharge / effectiveCheckIndays;

                        // GetTotalAmount adds the GuestCharge total, not the per-day figure
                        // derived above, so the guest charge is counted once for the stay.
                        GetTotalAmount();
                    }
                    else if (propertyName.Equals("ServicesAmount"))
                    {
                        this.FromAssVal = GetFromRoomAssessableValue();
                    }
                    else if (propertyName == "TotalAmount")
                    {
                        // Money received is the advance plus cash plus card, but Payment counts
                        // only cash and card. With FinalAmount 10000, advance 3000 and cash 2000,
                        // Balance is 5000 and Refund 0. With an advance of 12000, Balance is 0 and
                        // Refund 2000. This branch compares against the stored FinalAmount and
                        // does not recompute it.
                        if (this.AdvancePaid + this.Cash + this.Card > this.FinalAmount)
                        {
                            // The two conditions are complements, so exactly one of them runs on
                            // each pass. Refund is cleared whenever Balance is positive or zero.
                            this.Balance = 0;
                            this.Refund = (this.advancePaid + this.cash + this.card) - this.finalAmount;
                        }
                        else if (this.AdvancePaid + this.Cash + this.Card <= this.FinalAmount)
                        {
                            this.Balance = this.finalAmount - this.advancePaid - this.cash - this.card;
                            this.Refund = 0;
                        }
                        this.Payment = this.cash + this.card;
                    }
                    else if (propertyName.Equals("Cash"))
                    {
                        // This is the same split as the TotalAmount branch. With FinalAmount
                        // 10000, advance 3000, cash 9000 and card 0, the total paid exceeds
                        // FinalAmount by 2000, so Balance is 0, Refund 2000 and Payment 9000.
                        if (this.AdvancePaid + this.Cash + this.Card > this.FinalAmount)
                        {
                            this.Balance = 0;
                            this.Refund = (this.advancePaid + this.cash + this.card) - this.finalAmount;
                        }
                        else if (this.AdvancePaid + this.Cash + this.Card <= this.FinalAmount)
                        {
                            this.Balance = this.finalAmount - this.advancePaid - this.cash - this.card;
                            this.Refund = 0;
                        }
                        this.Payment = this.cash + this.card;
                    }
                    else if (propertyName.Equals("Card"))
                    {
                        // Editing the card amount adjusts cash rather than producing a refund.
                        // When everything paid exceeds FinalAmount and the card fits within what
                        // remains after the advance, cash is cut to the rest. FinalAmount 10000,
                        // advance 3000, cash 5000 and card 4000 set Cash to 3000. Setting Cash
                        // reruns the Cash branch, which settles Balance, Refund and Payment again.
                        if (this.AdvancePaid + this.Cash + this.Card > this.FinalAmount && this.card < this.FinalAmount - this.AdvancePaid)
                        {
                            this.Balance = 0;
                            this.Cash = this.finalAmount - this.advancePaid - this.card;
                        }
                        else if (this.AdvancePaid + this.Cash + this.Card <= this.FinalAmount)
                        {
                            // When the total paid fits within FinalAmount, Balance is the
                            // remainder and Cash is left as it is. Refund is not touched in this
                            // case.
                            this.Balance = this.finalAmount - this.advancePaid - this.cash - this.card;
                        }
                        else if (this.Card > this.finalAmount - this.AdvancePaid)
                        {
                            // A card amount above what remains after the advance clears cash.
                            // FinalAmount 10000, advance 3000 and card 8000 set Cash to 0. The
                            // Cash branch then gives Balance 0, Refund 1000 and Payment 8000.
                            this.Balance = 0;
                            this.Cash = 0;
                        }
                        // Payment is written again after any Cash branch has run, with the same
                        // cash plus card value.
                        this.Payment = this.cash + this.card;
                    }
                    else if (propertyName == "AvailDiscRate" && !this.hitDisc)
                    {
                        // hitDisc is raised before AvailDiscPerDay is assigned. The
                        // AvailDiscPerDay branch is therefore skipped and does not write the rate
                        // back from the rounded amount. The guard is lowered at the end of this
                        // branch.
                        this.hitDisc = true ;
                        if (this.AvailDiscRate != 0)
                        {
                            // The rate is a percentage of the new room's rent per day, rounded to
                            // 2 places with Math.Round's default to-even rule. A rent of 3000 at
                            // 12.5 gives 375.00, and with EffectiveDays 2, AvailDisc becomes
                            // 750.00.
                            this.AvailDiscPerDay = Math.Round((this.availRoomRentPerDay * this.availDiscRate) / 100, 2);
                        }
                        else
                        {
                            this.AvailDiscPerDay = 0;
                        }
                        // AvailDisc has no branch, so this only stores the total. With
                        // EffectiveDays 0 it is 0.
                        this.AvailDisc = this.availDiscPerDay * effectiveDays;

                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                        this.hitDisc = false;
                    }
                    else if (propertyName == "AvailDiscPerDay" && !hitDisc)
                    {
                        // This mirrors the rate branch. The AvailDiscRate assignment below
                        // re-enters this method, finds hitDisc set and only raises its event.
                        hitDisc = true;
                        if (this.AvailDiscPerDay != 0)
                        {
                            // The rate is derived only when the rent per day is positive; with
                            // zero rent the previous rate stays. 375 on a rent of 3000 gives 12.5,
                            // unrounded.
                            if (this.availRoomRentPerDay > 0)
                                this.AvailDiscRate = 100 * this.availDiscPerDay / this.availRoomRentPerDay;
                        }
                        else
                        {
                            this.AvailDiscRate = 0;
                        }
                        // The total uses the per-day amount as entered, without rounding, times
                        // EffectiveDays.
                        this.AvailDisc = this.availDiscPerDay * effectiveDays;

                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                        hitDisc = false;
                    }
                    else if (propertyName.Equals("AdvancePaid"))
                    {
                        // FinalAmount is rebuilt first, so the Balance and Refund split compares
                        // against both rooms' current totals.
                        this.FinalAmount = this.totalAmount + this.availTotalAmount;
                        if (this.AdvancePaid + this.Cash + this.Card > this.FinalAmount)
                        {
                            this.Balance = 0;
                            this.Refund = (this.advancePaid + this.cash + this.card) - this.finalAmount;
                        }
                        else if (this.AdvancePaid + this.Cash + this.Card <= this.FinalAmount)
                        {
                            this.Balance = this.finalAmount - this.advancePaid - this.cash - this.card;
                            this.Refund = 0;
                        }
                        this.Payment = this.cash + this.card;
                    }
                    else if (propertyName == "AvailDiscPerDay" && !this.hitDisc)
                    {
                        this.hitDisc = true;
                        this.AvailDisc = this.availDiscPerDay * this._viewModel._headerData.effectiveDays;
                        if (this.AvailRoomRentPerDay > 0)
                            this.AvailDiscRate = availDiscPerDay * 100 / availRoomRentPerDay;

                        this._viewModel.GetServiceTaxRates(this._viewModel._headerData.TaxResults);

                        decimal Assval = GetAssessableValue();
                        
                        this.AssVal = Math.Round(Assval,2);

                        this.hitDisc = false;
                    }
                    else if (propertyName == "AvailDiscRate" && !this.hitDisc)
                    {
                        this.hitDisc = true;
                        if (this.AvailDiscRate != 0)
                        {
                            this.AvailDiscPerDay = Math.Round((this.availRoomRentPerDay * this.availDiscRate) / 100, 2);
                            this.AvailDisc = this.availDiscPerDay * effectiveDays;
                        }
                        else
                        {
                            this.AvailDiscPerDay = 0;
                            this.AvailDisc = 0;
                        }

                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                        this.hitDisc = false;
                    }
                    else if (propertyName == "AvailFinalDiscRate" && !this.hitDisc)
                    {
                        // This uses the same hitDisc guard as the plain discount pair. While
                        // either pair is being recomputed, the other pair's branches are also
                        // blocked.
                        this.hitDisc = true;
                        if (this.AvailFinalDiscRate != 0)
                        {
                            // The amount is rounded to 2 places. A rent of 3000 at 5 percent gives
                            // 150.00 per day and 300.00 over 2 days. AvailFinalDisc then rebuilds
                            // the new room's total through GetAvailTotalAmount.
                            this.AvailFinalDiscPerDay = Math.Round((this.availRoomRentPerDay * this.availFinalDiscRate) / 100, 2);
                            this.AvailFinalDisc = this.availFinalDiscPerDay * effectiveDays;
                        }
                        else
                        {
                            this.AvailFinalDiscPerDay = 0;
                            this.AvailFinalDisc = 0;
                        }

                        // GetAssessableValue does not read the final discount. The AssVal branch
                        // subtracts availFinalDiscPerDay from the per-day total.
                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval, 2);
                        this.hitDisc = false;
                    }

                    else if (propertyName == "AvailFinalDiscPerDay" && !this.hitDisc)
                    {
                        this.hitDisc = true;
                        if (this.AvailRoomRentPerDay > 0)
                            this.AvailFinalDiscRate = availFinalDiscPerDay * 100 / availRoomRentPerDay;
                        // With zero rent the rate keeps its previous value, but the per-day amount
                        // is still multiplied into AvailFinalDisc.
                        this.AvailFinalDisc = this.availFinalDiscPerDay * effectiveDays;

                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval, 2);

                        this.hitDisc = false;
                    }

                    else if (propertyName == "AvailRoomRentPerDay")
                    {
                        // Order matters here. The rent total comes first. Then both discounts are
                        // rebuilt from their stored rates so they follow the new rent. Then the
                        // tax rates are reloaded and the posting side is chosen. AssVal comes
                        // last, so the per-day taxes and the total read the new discounts and
                        // rates.
                        this.AvailRoomRent = this.availRoomRentPerDay * effectiveDays;


                        // AvailRoomRent's branch has already run GetAvailTotalAmount with the old
                        // discounts and taxes. The steps below bring those up to date. Each
                        // discount assignment runs its own guarded branch, which recomputes AssVal
                        // too.
                        if (this.AvailFinalDiscRate != 0)
                        {
                            // This is not under hitDisc either, so the AvailFinalDiscPerDay branch
                            // rewrites AvailFinalDiscRate from the rounded per-day amount in the
                            // same way.
                            this.AvailFinalDiscPerDay = Math.Round((this.availRoomRentPerDay * this.availFinalDiscRate) / 100, 2);
                            this.AvailFinalDisc = this.availFinalDiscPerDay * effectiveDays;
                        }
                        else
                        {
                            this.AvailFinalDiscPerDay = 0;
                            this.AvailFinalDisc = 0;
                        }
                        if (this.AvailDiscRate != 0)
                        {
                            // This assignment is not under hitDisc, so the AvailDiscPerDay branch
                            // runs too and rewrites AvailDiscRate from the rounded per-day figure.
                            // A rent of 999 at 7.5 gives 74.925, which rounds to 74.92 per day,
                            // and the rate comes back as about 7.4995.
                            this.AvailDiscPerDay = Math.Round((this.availRoomRentPerDay * this.availDiscRate) / 100, 2);
                            this.AvailDisc = this.availDiscPerDay * effectiveDays;
                        }
                        else
                        {
                            // Setting zero also runs the AvailDiscPerDay branch, which sets
                            // AvailDiscRate to 0 again and recomputes AssVal. The next line then
                            // stores 0 in AvailDisc once more.
                            this.AvailDiscPerDay = 0;
                            this.AvailDisc = 0;
                        }

                        // The rates come from the header's TaxResults. They must be in place
                        // before AssVal is recomputed below, because that reads availSTRate and
                        // availLTRate.
                        _viewModel.GetLuxuryTaxRates(this._viewModel._headerData.TaxResults);
                        this._viewModel.GetServiceTaxRates(this._viewModel._headerData.TaxResults);

                        // The posting side is chosen after both rate loads and before the final
                        // AssVal.
                        this._viewModel.CheckWhetherToPostToFromRoomOrToRoom();

                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                    }
                    else if (propertyName == "AvailLTRate")
                    {
                        // GetAssessableValue does not read availLTRate. The AssVal branch passes
                        // the new rate to GetAssessableValueForLT, which divides it out with
                        // inclusive rates.
                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                    }
                    else if (propertyName == "AvailSTRate")
                    {

                        // The service tax rate is both the inclusive divisor in GetAssessableValue
                        // and the rate of the per-day service tax. A rent of 2360 with no discount
                        // and ST 18 gives 2000, then 360 per day. AvailVATRate has no branch, so a
                        // VAT rate change takes effect at the next AssVal.
                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                    }

                    else if (propertyName == "AvailSTPerDay")
                    {
                        // AvailST's branch then runs GetAvailTotalAmount. A per-day figure of 360
                        // over 2 days gives 720.
                        this.AvailST = this.availSTPerDay * effectiveDays;
                    }
                    else if (propertyName == "AvailLuxuryTaxPerDay")
                    {
                        // AvailLuxuryTax rebuilds the new room's total in the same way. A per-day
                        // figure of 240 over 2 days gives 480.
                        this.AvailLuxuryTax = this.availLuxuryTaxPerDay * effectiveDays;
                    }
                    else if (propertyName == "AvailFinalDiscPerDay")
                    {
                        this.AvailFinalDisc = this.availFinalDiscPerDay * effectiveDays;
                    }
                    else if (propertyName == "AvailGuestChargePerDay")
                    {
                        // The per-day guest charge feeds only the AssVal branch's per-day total.
                        // The AvailGuestCharge total is not updated from it.
                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                    }
                    else if (propertyName.Equals("AvailExtraPersons"))
                    {
                        // The count is turned into a charge through ListHelper, and the
                        // AvailEPCharges branch then recomputes AssVal.
                        this.AvailEPCharges = lh.GetExtraPersonChargesInRS(AvailExtraPersons);
                    }
                    else if (propertyName.Equals("AvailExtraBeds"))
                    {
                        // The bed count is turned into a charge through ListHelper, and the
                        // AvailEBCharges branch then recomputes AssVal.
                        this.AvailEBCharges = lh.GetExtraBedChargesInRS(AvailExtraBeds);
                    }
                    else if (propertyName.Equals("AvailEPCharges") || propertyName.Equals("AvailEBCharges"))
                    {
                        // GetAssessableValue ignores these charges; they enter through the AssVal
                        // branch's sum. An extra-person charge of 300 raises the per-day total by
                        // 300 and, over 2 days, AvailTotalAmount by 600.
                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                    }
                    else if (propertyName == "AvailDays")
                    {
                        // The match is exact and case-sensitive. "ToRoom" counts one more day on
                        // the new room, so AvailDays 3 gives EffectiveDays 4. "FromRoom" keeps 3.
                        // Any other value, empty included, leaves EffectiveDays as it was.
                        if (!string.IsNullOrEmpty(this.PostIncomeTo))
                        {
                            if (this.PostIncomeTo == "FromRoom")
                                this.EffectiveDays = this.availDays;
                            else if (this.PostIncomeTo == "ToRoom")
                                this.EffectiveDays = this.availDays + 1;
                        }
                    }

                    else if (propertyName == "EffectiveDays")
                    {
                        // With days, the guest charge stays a total and its per-day figure is
                        // derived from it: 1500 over 3 days is 500. With zero or fewer days, every
                        // new-room total is cleared. Clearing AvailGuestCharge runs its own
                        // branch, which rebuilds AvailTotalAmount.
                        if (EffectiveDays > 0)
                        {

                            // AvailDisc has no branch. AvailRoomRent, AvailST, AvailLuxuryTax and
                            // AvailFinalDisc each rerun GetAvailTotalAmount, so that total is
                            // rebuilt several times while the later totals still hold old values.
                            // AssVal at the end replaces it.
                            this.AvailDisc = this.availDiscPerDay * effectiveDays;
                            this.AvailRoomRent = this.availRoomRentPerDay * effectiveDays;
                            this.AvailST = this.availSTPerDay * effectiveDays;
                            this.AvailLuxuryTax = this.availLuxuryTaxPerDay * effectiveDays;
                            this.AvailFinalDisc = this.availFinalDiscPerDay * effectiveDays;

                            if (EffectiveDays > 0)
                                this.AvailGuestChargePerDay = this.availGuestCharge / effectiveDays;
                        }
                        else
                        {
                            // This is the path for zero or negative days. availVAT is read only by
                            // the AvailGuestCharge branch's total.
                            this.AvailDisc = 0;
                            this.AvailRoomRent = 0;
                            this.AvailVAT = 0;
                            this.AvailST = 0;
                            this.AvailGuestCharge = 0;
                            // The per-day guest charge is kept at zero or fewer days, so the
                            // AssVal per-day total still adds it. AvailTotalAmount is then that
                            // per-day total times the days, which is 0 at zero days.
                            this.AvailLuxuryTax = 0;
                            this.AvailFinalDisc = 0;

                        }

                        // AssVal is set last so its cascade reads the totals above. That cascade
                        // ends by setting AvailTotalAmountPerDay, which is multiplied by the new
                        // EffectiveDays.
                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                    }
                    else if (propertyName == "AssVal")
                    {
                        // The assessable value is recomputed here rather than read from AssVal, so
                        // the taxes use the unrounded base and not the rounded figure that
                        // triggered this branch.
                        decimal Assval = GetAssessableValue();

                        decimal LAssVal = GetAssessableValueForLT();

                        // With the option on, service tax ignores the discount and is charged on
                        // the rent per day. With exclusive rates, a rent of 3000, discount 300 and
                        // rate 12 give 360.00 instead of 324.00.
                        if (LoginUserOptions.DoNotConsiderDiscountForGST)
                            this.AvailSTPerDay = Math.Round(this.availRoomRentPerDay * this.availSTRate / 100, 2);
                        else
                            this.AvailSTPerDay = Math.Round(Assval * this.availSTRate / 100, 2);

                        // Luxury tax never deducts the discount. Its base is the rent per day,
                        // with only the luxury tax rate divided out when rates are inclusive.
                        this.AvailLuxuryTaxPerDay = Math.Round(LAssVal * this.availLTRate / 100, 2);

                        // The extras added here are all per-day amounts. Example with exclusive
                        // rates: assessable value 2700, ST 324, luxury tax 0, guest 500,
                        // complimentary 200, extra persons 300, extra beds 0 and final discount
                        // 100 give 3924.00.
                        this.AvailTotalAmountPerDay = Math.Round(Assval + this.availSTPerDay + this.availLuxuryTaxPerDay + this.availGuestChargePerDay +
                                                                    this.availComplimentaryAmount + this.availEpCharges + this.availEbCharges -
                                                                    this.availFinalDiscPerDay, 2);
                    }

                    else if (propertyName == "AvailTotalAmountPerDay")
                    {
                        // Balance here subtracts AdvancePaid and Payment, which is cash plus card.
                        // Refund is not touched, so it keeps whatever a payment branch last set.
                        this.AvailTotalAmount = this.availTotalAmountPerDay * effectiveDays;
                        // TotalAmount is the old room's stored total. FinalAmount has no branch,
                        // so the comparison below uses it at once.
                        this.FinalAmount = this.TotalAmount + this.AvailTotalAmount;
                        // With FinalAmount 17120, advance 3000 and payment 2000, Balance is 12120.
                        // When the payments reach or exceed FinalAmount, Balance is 0.
                        if (this.FinalAmount > this.AdvancePaid + this.Payment)
                        {
                            this.Balance = this.finalAmount - this.advancePaid - this.payment;

                        }
                        else
                        {
                            this.Balance = 0;
                        }
                    }
                    else if (propertyName == "AvailRoomRent" || propertyName == "AvailFinalDisc" || propertyName == "AvailST" || propertyName == "AvailLuxuryTax")
                    {
                        // These four totals rebuild the new room's total from the stored totals
                        // rather than from the per-day figures.
                        GetAvailTotalAmount();
                    }
                    else if (propertyName == "AvailGuestCharge")
                    {
                        // At zero days the previous per-day guest charge is kept.
                        if (EffectiveDays > 0)
                            this.AvailGuestChargePerDay = this.availGuestCharge / effectiveDays;

                        // The total is built from the stored totals, with complimentary and extra
                        // charges per day times the days. Rent 6000, discount 600, ST 720 and
                        // guest 1000, with complimentary 200 per day over 2 days, give 7520.
                        this.AvailTotalAmount = availRoomRent - availDisc + availVAT + availST + availLuxuryTax + availGuestCharge + (this.availComplimentaryAmount
                                                                                                    + this.availEpCharges + this.availEbCharges) * effectiveDays;

                        // AssVal then runs AvailTotalAmountPerDay, which replaces AvailTotalAmount
                        // with the per-day total times EffectiveDays.
                        decimal Assval = GetAssessableValue();

                        this.AssVal = Math.Round(Assval,2);
                    }
                }
            }
        }

        /// <summary>
        /// New-room total from the stored totals, with complimentary, extra-person and extra-bed
        /// charges counted per day. Rent 6000, discount 600, guest 1000, ST 648, and complimentary
        /// 200 plus extra persons 300 per day over 2 days give 8048. Refund is not updated here.
        /// </summary>
        private void GetAvailTotalAmount()
        {
            this.AvailTotalAmount = availRoomRent - availDisc - availFinalDisc + availGuestCharge + availST + availLuxuryTax + (this.availComplimentaryAmount + this.availEpCharges + this.availEbCharges) * effectiveDays;
            // FinalAmount has no branch, so the Balance test below sees the new value at once.
            this.FinalAmount = totalAmount + availTotalAmount;
            if(this.FinalAmount > this.AdvancePaid + this.Payment)
            {
                this.Balance = this.finalAmount - this.advancePaid - this.payment;

            }
            else
            {
                // At or above FinalAmount the balance is held at 0. Any excess is left to the
                // Refund set by the payment branches.
                this.Balance = 0;
            }
        }

        /// <summary>
        /// Old-room total from the stored totals, not the per-day ones. Complimentary, extra-person
        /// and extra-bed charges are multiplied by the check-in days.
        /// </summary>
        private void GetTotalAmount()
        {
            // Rent 7500, discount 750, final discount 0, guest charge 1500, ST 810, luxury tax 0
            // and complimentary 100 per day over 3 days give 9360.
            this.TotalAmount = this.roomRent - this.disc - this.finalDisc + this.GuestCharge + this.st + this.luxuryTax + (this.complimentaryAmount + this.epCharges + this.ebCharges) * this.effectiveCheckIndays;

            this.FinalAmount = this.totalAmount + this.availTotalAmount;
        }

        /// <summary>
        /// With inclusive rates the rent already contains the taxes, so ST and luxury tax per day
        /// are left out. Without a view model it returns 0.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            if (this._viewModel != null)
            {
                // With inclusive rates, rent 2240 and guest charge 500 give 2740. With exclusive
                // rates, rent 2000, ST 360, luxury tax 240 and guest charge 500 give 3100.
                if (this._viewModel._headerData.Inclusive)
                {
                    return this.roomRentPerDay - this.discPerDay + this.guestChargePerDay
                        + this.complimentaryAmount + this.epCharges + this.ebCharges - this.finalDiscPerDay;
                }
                else
                {
                    return this.roomRentPerDay - this.discPerDay + this.stPerDay + this.luxuryTaxPerDay
                        + this.guestChargePerDay + this.complimentaryAmount + this.epCharges + this.ebCharges - this.finalDiscPerDay;
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// Assessable value per day for the new room, unrounded. With inclusive rates the discount
        /// is taken off first, then service tax and VAT are divided out: a rent of 2360 with no
        /// discount, ST 18 and VAT 0 gives 2000. With exclusive rates it is the rent less the
        /// per-day discount.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (this._viewModel != null && this._viewModel._headerData.Inclusive)
            {
                if (this.DiscRate != 0)
                {
                    return (this.availRoomRentPerDay - ((this.availRoomRentPerDay * this.availDiscRate) / 100)) * 100 / (100 + this.availSTRate + this.availVATRate);
                }
                else
                {
                    // The result is not rounded here. A rent of 2360, a per-day discount of 236,
                    // ST 18 and VAT 0 give 2124 * 100 / 118 = 1800.
                    return (this.availRoomRentPerDay - this.availDiscPerDay) * 100 / (100 + this.availSTRate + this.availVATRate);
                }
            }
            else return this.availRoomRentPerDay - this.availDiscPerDay;
        }

        /// <summary>
        /// The luxury tax base ignores the discount. With inclusive rates only the luxury tax rate
        /// is divided out: 2240 at 12 gives 2000.
        /// </summary>
        private decimal GetAssessableValueForLT()
        {
            if (this._viewModel != null && this._viewModel._headerData.Inclusive)
            {
                return this.availRoomRentPerDay * 100 / (100 + this.availLTRate);
            }
            else
                return this.availRoomRentPerDay;

        }
        /// <summary>
        /// Old-room assessable value; only stRate is divided out, not VAT. A rent of 2360 with no
        /// discount and ST 18 gives 2000. It is zero when the rent is not positive. It reads
        /// _viewModel without a null check, so a view model is required whenever the rent is
        /// positive.
        /// </summary>
        private decimal GetFromRoomAssessableValue()
        {
            if (this.RoomRentPerDay > 0)
            {
                if (this._viewModel._headerData.Inclusive)
                {
                    return (this.roomRentPerDay - this.discPerDay) * 100 / (100 + this.stRate);
                }
                else
                    return this.roomRentPerDay - this.discPerDay;
            }
            else
                return 0;
        }

        /// <summary>
        /// Zero when there is no view model or the rent is not positive. With inclusive rates only
        /// the luxury tax rate is divided out, and the discount is never deducted.
        /// </summary>
        private decimal GetFromRoomAssessableValueForLT()
        {
            if (this._viewModel != null)
            {
                if (this.RoomRentPerDay > 0)
                {
                    if (this._viewModel._headerData.Inclusive)
                    {
                        return (this.roomRentPerDay) * 100 / (100 + this.luxuryTaxRate);
                    }
                    return this.roomRentPerDay;
                }
            }
            else
                return 0;

            // This is reached when a view model exists but the rent per day is zero or negative.
            return 0;
        }

        /// <summary>
        /// Set once by the constructor and not reassigned in this class. The helpers and many
        /// branches read it.
        /// </summary>
        private RoomTransferViewModel _viewModel;

        /// <summary>
        /// Created in the constructor; every ListHelper lookup in this class goes through this
        /// instance.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// These local-clock defaults for date, checkOutDate, intermediateDate and both times are
        /// replaced with server values by the constructor.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Most reference-typed fields start as empty instances of the same types that the null
        /// branches substitute. Reads such as AvailRoomPlanning.Id therefore start on a placeholder
        /// rather than null.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomType = new CommonMstData();
        private CommonMstData purpose = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        private string comingFrom = string.Empty;
        private string stayingFor = string.Empty;
        private string name = string.Empty;
        private string email = string.Empty;
        private CommonMstData gender = new CommonMstData();
        private string lastName = string.Empty;
        private int singleOccupancy = 0;
        private string remarks = string.Empty;
        private DateTime checkOutDate = DateTime.Now;
        /// <summary>
        /// CheckIndays has no branch. The recalculations multiply by effectiveCheckIndays instead.
        /// </summary>
        private int checkIndays = 0;
        private decimal totalAmount = 0;
        private decimal advancePaid = 0;
        private decimal balance = 0;
        private string checkInDate = string.Empty;
        private string checkInTime = string.Empty;
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private string status = string.Empty;
        private string lastVNo = string.Empty;
        private int select = 0;

        private int grace = 0;

        private decimal roomRent = 0;
        private decimal discRate = 0;
        private decimal disc = 0;

        private decimal guestCharge = 0;

        private decimal servicesAmount = 0;
        private decimal payment = 0;

        private long checkinTransId = 0;

        private PartyMstData advanceAccount = new PartyMstData();
        private PartyMstData party = new PartyMstData();

        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;

        private PartyMstData customerAccount = new PartyMstData();

        private CommonMstData priceList = new CommonMstData();

        private string rciVoucherNo = string.Empty;

        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData rsIncomeAccount = new PartyMstData();
        private string receivableVNo = string.Empty;
        private int receivables = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData availTaxClass = new CommonMstData();
        private bool inclusive = false;
        private decimal pendingAmount = 0;

        private decimal charges = 0;
        private decimal deductions = 0;

        /// <summary>
        /// Plain public fields: writes to them are not announced and start no recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;

        public long AvailVATAccountId = 0;
        public long AvailSTAccountId = 0;

        public long luxuryTaxAccountId = 0;
        public long AvailLuxuryTaxAccountId = 0;

        private decimal luxuryTax = 0;
        private decimal luxuryTaxRate = 0;

        private CommonMstData availRoom = new CommonMstData();
        private HotelRoomTypesMstData availRoomType = new HotelRoomTypesMstData();
        /// <summary>
        /// The raw day count for the new room. EffectiveDays is derived from it and from
        /// PostIncomeTo.
        /// </summary>
        private int availDays = 0;
        private decimal availRoomRent = 0;
        private decimal availGuestCharge = 0;
        private decimal availVATRate = 0;
        private decimal availSTRate = 0;
        private decimal availVAT = 0;
        private decimal availST = 0;
        private decimal availLuxuryTax = 0;
        private decimal availLTRate = 0;
        private decimal availDisc = 0;
        private decimal availDiscRate = 0;
        private decimal availTotalAmount = 0;
        private decimal availRoomRentPerDay = 0;
        private decimal availDiscPerDay = 0;
        private decimal assVal = 0;
        private decimal finalAmount = 0;
        /// <summary>
        /// Compared exactly against FromRoom and ToRoom in the AvailDays branch. Any other value
        /// leaves EffectiveDays unchanged.
        /// </summary>
        private string postIncomeTo = string.Empty;
        private decimal postedIncome = 0;

        private decimal finalDisc = 0;
        private decimal finalDiscRate = 0;

        private DateTime intermediateDate = DateTime.Now;
        private string intermediateTime = string.Format("{0:HH:mm}", DateTime.Now);
        private decimal availFinalDisc = 0;
        private decimal availFinalDiscRate = 0;

        /// <summary>
        /// This public field is not what the branches use. They pass
        /// _viewModel._headerData.TaxResults to the rate loaders.
        /// </summary>
        public string TaxResults = string.Empty;
        private decimal availSTPerDay = 0;
        private decimal availGuestChargePerDay = 0;
        private decimal availFinalDiscPerDay = 0;
        private decimal availLuxuryTaxPerDay = 0;

        private decimal roomRentPerDay = 0;
        private decimal discPerDay = 0;
        private decimal totalAmountPerDay = 0;
        private decimal stPerDay = 0;
        private decimal luxuryTaxPerDay = 0;
        private decimal finalDiscPerDay = 0;
        private decimal guestChargePerDay = 0;
        private decimal availTotalAmountPerDay = 0;
        /// <summary>
        /// effectiveDays multiplies every per-day figure of the new room, and effectiveCheckIndays
        /// those of the old room. Both default to 0, which makes the day totals 0 until they are
        /// set.
        /// </summary>
        private int effectiveDays = 0;
        private int effectiveCheckIndays = 0;
        /// <summary>
        /// The old room's per-day assessable value, stored unrounded.
        /// </summary>
        private decimal fromAssVal = 0;

        private CommonMstData currency = new CommonMstData();
        private CommonMstData occupancyType = new CommonMstData();
        private CommonMstData roomPlanning = new CommonMstData();
        /// <summary>
        /// A per-day figure. The old room's totals add it per day in the per-day total and multiply
        /// it by the check-in days in GetTotalAmount.
        /// </summary>
        private decimal complimentaryAmount = 0;
        private int extraPersons = 0;
        private int extraBeds = 0;
        private decimal epCharges = 0;
        private decimal ebCharges = 0;
        private CommonMstData availOccupancyType = new CommonMstData();
        private CommonMstData avialRoomPlanning = new CommonMstData();
        /// <summary>
        /// Set from the room planning lookup. It is added per day in the AssVal branch's total and
        /// multiplied by EffectiveDays in GetAvailTotalAmount.
        /// </summary>
        private decimal availComplimentaryAmount = 0;
        private int availExtraPersons = 0;
        private int availExtraBeds = 0;
        private decimal availEpCharges = 0;
        private decimal availEbCharges = 0;
        private string cardNo= string.Empty;
        private CommonMstData idProof = new CommonMstData();
        private string imagePath = string.Empty;
        private string gSTNumber = string.Empty;
        private bool rRA = false;
        /// <summary>
        /// dayWiseRoomRent and basicDays are stored and announced only; no calculation here reads
        /// them.
        /// </summary>
        private decimal dayWiseRoomRent = 0;
        private int basicDays = 0;
        /// <summary>
        /// Shared guard for both new-room discount pairs; it is public, so outside code can also
        /// block those branches.
        /// </summary>
        public bool hitDisc = false;

        public bool RRA
        {
            get
            {
                return this.rRA;
            }
            set
            {
                this.rRA = value;
                FirePropertyChanged("RRA");
            }
        }
        public string GSTNumber
        {
            get
            {
                return this.gSTNumber;
            }
            set
            {
                // The CustomerAccount branch overwrites this, so a value typed here is replaced by
                // the next CustomerAccount assignment.
                this.gSTNumber = value;
                FirePropertyChanged("GSTNumber");
            }
        }
        public CommonMstData IdProof
        {
            get
            {
                return this.idProof;
            }
            set
            {
                // A null value is announced, then replaced by an empty instance, which is
                // announced again.
                this.idProof = value;
                FirePropertyChanged("IdProof");
            }
        }
        public string ImagePath
        {
            get
            {
                return this.imagePath;
            }
            set
            {
                this.imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        public string CardNo
        {
            get
            {
                return this.cardNo;
            }
            set
            {
                this.cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }
        public CommonMstData AvailRoomPlanning
        {
            get
            {
                return this.avialRoomPlanning;
            }
            set
            {
                // Each assignment, even of the same planning, reloads the complimentary amount and
                // recomputes AssVal.
                this.avialRoomPlanning = value;
                FirePropertyChanged("AvailRoomPlanning");
            }
        }
        public CommonMstData AvailOccupancyType
        {
            get
            {
                return this.availOccupancyType;
            }
            set
            {
                // Each assignment asks the view model to reload the new room's rent for the
                // current AvailRoomType, so AvailRoomType must be set first.
                this.availOccupancyType = value;
                FirePropertyChanged("AvailOccupancyType");
            }
        }
        public decimal AvailComplimentaryAmount
        {
            get
            {
                return this.availComplimentaryAmount;
            }
            set
            {
                // No branch. A new amount reaches the totals at the next AssVal or
                // GetAvailTotalAmount.
                this.availComplimentaryAmount = value;
                FirePropertyChanged("AvailComplimentaryAmount");
            }
        }
        public int AvailExtraPersons
        {
            get
            {
                return this.availExtraPersons;
            }
            set
            {
                // The count is turned into AvailEPCharges by ListHelper, which then recomputes
                // AssVal.
                this.availExtraPersons = value;
                FirePropertyChanged("AvailExtraPersons");
            }
        }
        public int AvailExtraBeds
        {
            get
            {
                return this.availExtraBeds;
            }
            set
            {
                this.availExtraBeds = value;
                FirePropertyChanged("AvailExtraBeds");
            }
        }
        public decimal AvailEPCharges
        {
            get
            {
                return this.availEpCharges;
            }
            set
            {
                // A charge set directly is overwritten by the next AvailExtraPersons assignment.
                this.availEpCharges = value;
                FirePropertyChanged("AvailEPCharges");
            }
        }
        public decimal AvailEBCharges
        {
            get
            {
                return this.availEbCharges;
            }
            set
            {
                this.availEbCharges = value;
                FirePropertyChanged("AvailEBCharges");
            }
        }
        public CommonMstData RoomPlanning
        {
            get
            {
                return this.roomPlanning;
            }
            set
            {
                // Unlike AvailRoomPlanning, this only replaces null. No complimentary amount is
                // looked up for the old room.
                this.roomPlanning = value;
                FirePropertyChanged("RoomPlanning");
            }
        }
        public CommonMstData OccupancyType
        {
            get
            {
                return this.occupancyType;
            }
            set
            {
                this.occupancyType = value;
                FirePropertyChanged("OccupancyType");
            }
        }
        public decimal ComplimentaryAmount
        {
            get
            {
                return this.complimentaryAmount;
            }
            set
            {
                // No branch. It enters the old room's totals when GetTotalAmountPerDay or
                // GetTotalAmount next runs.
                this.complimentaryAmount = value;
                FirePropertyChanged("ComplimentaryAmount");
            }
        }
        public int ExtraPersons
        {
            get
            {
                return this.extraPersons;
            }
            set
            {
                // No branch converts this count into EPCharges.
                this.extraPersons = value;
                FirePropertyChanged("ExtraPersons");
            }
        }

        public int ExtraBeds
        {
            get
            {
                return this.extraBeds;
            }
            set
            {
                this.extraBeds = value;
                FirePropertyChanged("ExtraBeds");
            }
        }
        public decimal EPCharges
        {
            get
            {
                return this.epCharges;
            }
            set
            {
                // Each assignment recomputes TotalAmountPerDay and so FinalAmount and TotalAmount.
                this.epCharges = value;
                FirePropertyChanged("EPCharges");
            }
        }
        public decimal EBCharges
        {
            get
            {
                return this.ebCharges;
            }
            set
            {
                this.ebCharges = value;
                FirePropertyChanged("EBCharges");
            }
        }
        public CommonMstData Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
                FirePropertyChanged("Currency");
            }
        }
        /// <summary>
        /// Setting this rebuilds all the old room's day totals from their per-day figures.
        /// </summary>
        public int EffectiveCheckIndays
        {
            get
            {
                return this.effectiveCheckIndays;
            }
            set
            {
                this.effectiveCheckIndays = value;
                FirePropertyChanged("EffectiveCheckIndays");
            }
        }
        public decimal FromAssVal
        {
            get
            {
                return this.fromAssVal;
            }
            set
            {
                // Usually set by the old-room branches. Assigning it directly recomputes the
                // per-day taxes and the per-day total from the given value.
                this.fromAssVal = value;
                FirePropertyChanged("FromAssVal");
            }
        }
        /// <summary>
        /// Normally set from the AvailDays branch. Zero or less clears the new room's totals.
        /// </summary>
        public int EffectiveDays
        {
            get
            {
                return this.effectiveDays;
            }
            set
            {
                this.effectiveDays = value;
                FirePropertyChanged("EffectiveDays");
            }
        }
        public decimal TotalAmountPerDay
        {
            get
            {
                return this.totalAmountPerDay;
            }
            set
            {
                // Rebuilds FinalAmount and TotalAmount from this value times effectiveCheckIndays.
                this.totalAmountPerDay = value;
                FirePropertyChanged("TotalAmountPerDay");
            }
        }
        public decimal DiscPerDay
        {
            get
            {
                return this.discPerDay;
            }
            set
            {
                // DiscRate has no branch, so the old room's discount is entered here as an amount.
                // Its rate is not derived from it.
                this.discPerDay = value;
                FirePropertyChanged("DiscPerDay");
            }
        }
        public decimal RoomRentPerDay
        {
            get
            {
                return this.roomRentPerDay;
            }
            set
            {
                // Besides the rent total and the taxes, this also calls the view model to choose
                // the posting side.
                this.roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }
        public decimal AvailTotalAmountPerDay
        {
            get
            {
                return this.availTotalAmountPerDay;
            }
            set
            {
                // Rebuilds AvailTotalAmount, FinalAmount and Balance. Refund is not touched.
                this.availTotalAmountPerDay = value;
                FirePropertyChanged("AvailTotalAmountPerDay");
            }
        }
        public decimal GuestChargePerDay
        {
            get
            {
                return this.guestChargePerDay;
            }
            set
            {
                // Assigning this directly changes only the per-day total, not GuestCharge.
                this.guestChargePerDay = value;
                FirePropertyChanged("GuestChargePerDay");
            }
        }
        public decimal FinalDiscPerDay
        {
            get
            {
                return this.finalDiscPerDay;
            }
            set
            {
                // A direct edit here leaves FinalDiscRate unchanged. For the old room only the
                // rate-to-amount direction exists.
                this.finalDiscPerDay = value;
                FirePropertyChanged("FinalDiscPerDay");
            }
        }
        public decimal LuxuryTaxPerDay
        {
            get
            {
                return this.luxuryTaxPerDay;
            }
            set
            {
                // A direct assignment updates LuxuryTax only. The per-day total is rebuilt by the
                // FromAssVal branch after both taxes.
                this.luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }
        public decimal STPerDay
        {
            get
            {
                return this.stPerDay;
            }
            set
            {
                this.stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }
        public decimal AvailLuxuryTaxPerDay
        {
            get
            {
                return this.availLuxuryTaxPerDay;
            }
            set
            {
                // Normally written by the AssVal branch, rounded to 2 places.
                this.availLuxuryTaxPerDay = value;
                FirePropertyChanged("AvailLuxuryTaxPerDay");
            }
        }
        public decimal AvailFinalDiscPerDay
        {
            get
            {
                return this.availFinalDiscPerDay;
            }
            set
            {
                // An amount entered here derives AvailFinalDiscRate when the rent per day is
                // positive, unless hitDisc is set.
                this.availFinalDiscPerDay = value;
                FirePropertyChanged("AvailFinalDiscPerDay");
            }
        }
        public decimal AvailGuestChargePerDay
        {
            get
            {
                return this.availGuestChargePerDay;
            }
            set
            {
                this.availGuestChargePerDay = value;
                FirePropertyChanged("AvailGuestChargePerDay");
            }
        }

        public decimal AvailSTPerDay
        {
            get
            {
                return this.availSTPerDay;
            }
            set
            {
                this.availSTPerDay = value;
                FirePropertyChanged("AvailSTPerDay");
            }
        }

        public decimal AvailFinalDiscRate
        {
            get
            {
                return this.availFinalDiscRate;
            }
            set
            {
                // A percentage of the new room's rent per day. Zero clears both the per-day and
                // total final discount.
                this.availFinalDiscRate = value;
                FirePropertyChanged("AvailFinalDiscRate");
            }
        }
        public CommonMstData AvailTaxClass
        {
            get
            {
                return this.availTaxClass;
            }
            set
            {
                this.availTaxClass = value;
                FirePropertyChanged("AvailTaxClass");
            }
        }

        /// <summary>
        /// Derived and read-only. Setting IntermediateDate announces only IntermediateDate, so a
        /// binding to this string is not refreshed.
        /// </summary>
        public string IntermediateDateAsyyyyMMdd
        {
            get
            {
                return this.intermediateDate.ToString("yyyy-MM-dd");
            }
        }


        public DateTime IntermediateDate
        {
            get
            {
                return this.intermediateDate;
            }
            set
            {
                // The constructor writes the field directly with the server date, so this setter
                // does not run at construction.
                this.intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
        }

        public string IntermediateTime
        {
            get
            {
                return this.intermediateTime;
            }
            set
            {
                this.intermediateTime = value;
                FirePropertyChanged("IntermediateTime");
            }
        }


        public decimal FinalDisc
        {
            get
            {
                return this.finalDisc;
            }
            set
            {
                // No branch. It reaches TotalAmount only when GetTotalAmount runs.
                this.finalDisc = value;
                FirePropertyChanged("FinalDisc");
            }
        }


        public decimal FinalDiscRate
        {
            get
            {
                return this.finalDiscRate;
            }
            set
            {
                this.finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }


        /// <summary>
        /// Changing PostIncomeTo on its own does not recount EffectiveDays; only a new AvailDays
        /// assignment does.
        /// </summary>
        public string PostIncomeTo
        {
            get
            {
                return this.postIncomeTo;
            }
            set
            {
                this.postIncomeTo = value;
                FirePropertyChanged("PostIncomeTo");
            }
        }
        public decimal PostedIncome
        {
            get
            {
                return this.postedIncome;
            }
            set
            {
                // Stored and announced only.
                this.postedIncome = value;
                FirePropertyChanged("PostedIncome");
            }
        }
        public decimal FinalAmount
        {
            get
            {
                return this.finalAmount;
            }
            set
            {
                // No branch. The TotalAmount, Cash and AdvancePaid branches split it into Balance
                // and Refund. The Card branch and the new-room total steps set Balance.
                this.finalAmount = value;
                FirePropertyChanged("FinalAmount");
            }
        }
        /// <summary>
        /// Every assignment recomputes the new room's taxes and per-day total from the current
        /// fields.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return this.assVal;
            }
            set
            {
                this.assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        public decimal AvailDiscPerDay
        {
            get
            {
                return this.availDiscPerDay;
            }
            set
            {
                // An amount entered here derives the rate when the rent per day is positive,
                // unless the rate branch is the one assigning it.
                this.availDiscPerDay = value;
                FirePropertyChanged("AvailDiscPerDay");
            }
        }
        public decimal AvailRoomRentPerDay
        {
            get
            {
                return this.availRoomRentPerDay;
            }
            set
            {
                // Rebuilds both new-room discounts from their rates, reloads the tax rates,
                // chooses the posting side and recomputes AssVal.
                this.availRoomRentPerDay = value;
                FirePropertyChanged("AvailRoomRentPerDay");
            }
        }
        public decimal AvailTotalAmount
        {
            get
            {
                return this.availTotalAmount;
            }
            set
            {
                // No branch. FinalAmount is rebuilt by whichever step set this.
                this.availTotalAmount = value;
                FirePropertyChanged("AvailTotalAmount");
            }
        }

        public decimal AvailDisc
        {
            get
            {
                return this.availDisc;
            }
            set
            {
                // No branch. It enters the totals only through GetAvailTotalAmount and the
                // AvailGuestCharge branch.
                this.availDisc = value;
                FirePropertyChanged("AvailDisc");
            }
        }
        public decimal AvailDiscRate
        {
            get
            {
                return this.availDiscRate;
            }
            set
            {
                this.availDiscRate = value;
                FirePropertyChanged("AvailDiscRate");
            }
        }
        public decimal AvailFinalDisc
        {
            get
            {
                return this.availFinalDisc;
            }
            set
            {
                // Rebuilds the new room's total through GetAvailTotalAmount.
                this.availFinalDisc = value;
                FirePropertyChanged("AvailFinalDisc");
            }
        }

        public decimal AvailLuxuryTax
        {
            get
            {
                return this.availLuxuryTax;
            }
            set
            {
                this.availLuxuryTax = value;
                FirePropertyChanged("AvailLuxuryTax");
            }
        }

        public decimal AvailST
        {
            get
            {
                return this.availST;
            }
            set
            {
                this.availST = value;
                FirePropertyChanged("AvailST");
            }
        }

        public decimal AvailVAT
        {
            get
            {
                return this.availVAT;
            }
            set
            {
                // No branch and no per-day figure. The EffectiveDays branch clears it at zero or
                // fewer days.
                this.availVAT = value;
                FirePropertyChanged("AvailVAT");
            }
        }
        public decimal AvailSTRate
        {
            get
            {
                return this.availSTRate;
            }
            set
            {
                this.availSTRate = value;
                FirePropertyChanged("AvailSTRate");
            }
        }
        public decimal AvailVATRate
        {
            get
            {
                return this.availVATRate;
            }
            set
            {
                // No branch. GetAssessableValue reads it when rates are inclusive, so it takes
                // effect at the next AssVal.
                this.availVATRate = value;
                FirePropertyChanged("AvailVATRate");
            }
        }
        public decimal AvailGuestCharge
        {
            get
            {
                return this.availGuestCharge;
            }
            set
            {
                this.availGuestCharge = value;
                FirePropertyChanged("AvailGuestCharge");
            }
        }
        public decimal AvailLTRate
        {
            get
            {
                return this.availLTRate;
            }
            set
            {
                this.availLTRate = value;
                FirePropertyChanged("AvailLTRate");
            }
        }

        public int AvailDays
        {
            get
            {
                return this.availDays;
            }
            set
            {
                // Only this assignment recounts EffectiveDays, so PostIncomeTo must be set before
                // it. With ToRoom, 3 gives 4 effective days.
                this.availDays = value;
                FirePropertyChanged("AvailDays");
            }
        }
        public decimal AvailRoomRent
        {
            get
            {
                return this.availRoomRent;
            }
            set
            {
                this.availRoomRent = value;
                FirePropertyChanged("AvailRoomRent");
            }
        }
        public HotelRoomTypesMstData AvailRoomType
        {
            get
            {
                return this.availRoomType;
            }
            set
            {
                // No branch. The AvailOccupancyType branch passes it to the view model, so set it
                // before AvailOccupancyType.
                this.availRoomType = value;
                FirePropertyChanged("AvailRoomType");
            }
        }
        public CommonMstData AvailRoom
        {
            get
            {
                return this.availRoom;
            }
            set
            {
                this.availRoom = value;
                FirePropertyChanged("AvailRoom");
            }
        }
        public decimal LuxuryTaxRate
        {
            get
            {
                return this.luxuryTaxRate;
            }
            set
            {
                // No branch. The old room's luxury tax follows it at the next FromAssVal.
                this.luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
        }
        public decimal LuxuryTax
        {
            get
            {
                return this.luxuryTax;
            }
            set
            {
                this.luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }

        public decimal Charges
        {
            get
            {
                return this.charges;
            }
            set
            {
                // Charges and Deductions are stored and announced only.
                this.charges = value;
                FirePropertyChanged("Charges");
            }
        }
        public decimal Deductions
        {
            get
            {
                return this.deductions;
            }
            set
            {
                this.deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        private int age = 0;
        public int Age
        {
            get
            {
                return this.age;
            }
            set
            {
                this.age = value;
                FirePropertyChanged("Age");
            }
        }

        public int SingleOccupancy
        {
            get
            {
                return this.singleOccupancy;
            }
            set
            {
                this.singleOccupancy = value;
                FirePropertyChanged("SingleOccupancy");
            }
        }

        public CommonMstData Gender
        {
            get
            {
                return this.gender;
            }
            set
            {
                this.gender = value;
                FirePropertyChanged("Gender");
            }
        }

        public string LastName
        {
            get
            {
                return this.lastName;
            }
            set
            {
                this.lastName = value;
                FirePropertyChanged("LastName");
            }
        }

        public string Address1
        {
            get
            {
                return this.address1;
            }
            set
            {
                this.address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get
            {
                return this.address2;
            }
            set
            {
                this.address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string City
        {
            get
            {
                return this.city;
            }
            set
            {
                this.city = value;
                FirePropertyChanged("City");
            }
        }
        public string Pin
        {
            get
            {
                return this.pin;
            }
            set
            {
                this.pin = value;
                FirePropertyChanged("Pin");
            }
        }

        public string Phone
        {
            get
            {
                return this.phone;
            }
            set
            {
                this.phone = value;
                FirePropertyChanged("Phone");
            }
        }

        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
                FirePropertyChanged("Email");
            }
        }

        public string ComingFrom
        {
            get
            {
                return this.comingFrom;
            }
            set
            {
                this.comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
        }

        public string StayingFor
        {
            get
            {
                return this.stayingFor;
            }
            set
            {
                this.stayingFor = value;
                FirePropertyChanged("StayingFor");
            }
        }

        public decimal PendingAmount
        {
            get
            {
                return this.pendingAmount;
            }
            set
            {
                this.pendingAmount = value;
                FirePropertyChanged("PendingAmount");
            }
        }

        public PartyMstData Party
        {
            get
            {
                return this.party;
            }
            set
            {
                this.party = value;
                FirePropertyChanged("Party");
            }
        }

        /// <summary>
        /// This property has no recalculation branch. The calculations read
        /// _viewModel._headerData.Inclusive, not this value.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return this.inclusive;
            }
            set
            {
                this.inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        public CommonMstData TaxClass
        {
            get
            {
                return this.taxClass;
            }
            set
            {
                this.taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        public decimal VAT
        {
            get
            {
                return this.vat;
            }
            set
            {
                this.vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal VATRate
        {
            get
            {
                return this.vatRate;
            }
            set
            {
                // No calculation here reads VATRate. The old room's assessable value divides out
                // only stRate.
                this.vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal ST
        {
            get
            {
                return this.st;
            }
            set
            {
                this.st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal STRate
        {
            get
            {
                return this.stRate;
            }
            set
            {
                // No branch. The old room's service tax follows it at the next FromAssVal, for
                // example when RoomRentPerDay or DiscPerDay is set.
                this.stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        public int Receivables
        {
            get
            {
                return this.receivables;
            }
            set
            {
                this.receivables = value;
                FirePropertyChanged("Receivables");
            }
        }

        public string ReceivableVNo
        {
            get
            {
                return this.receivableVNo;
            }
            set
            {
                this.receivableVNo = value;
                FirePropertyChanged("ReceivableVNo");
            }
        }

        public PartyMstData IncomeAccount
        {
            get
            {
                return this.incomeAccount;
            }
            set
            {
                this.incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        public PartyMstData RSIncomeAccount
        {
            get
            {
                return this.rsIncomeAccount;
            }
            set
            {
                this.rsIncomeAccount = value;
                FirePropertyChanged("RSIncomeAccount");
            }
        }

        public string RCIVoucherNo
        {
            get
            {
                return this.rciVoucherNo;
            }
            set
            {
                this.rciVoucherNo = value;
                FirePropertyChanged("RCIVoucherNo");
            }
        }

        public CommonMstData PriceList
        {
            get
            {
                return this.priceList;
            }
            set
            {
                this.priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        public PartyMstData CustomerAccount
        {
            get
            {
                return this.customerAccount;
            }
            set
            {
                this.customerAccount = value;
                // Also refreshes GSTNumber from the registration lookup, twice when null is
                // assigned.
                FirePropertyChanged("CustomerAccount");
            }
        }

        public PartyMstData CashAccount
        {
            get
            {
                return this.cashAccount;
            }
            set
            {
                this.cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public PartyMstData CardAccount
        {
            get
            {
                return this.cardAccount;
            }
            set
            {
                this.cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        public decimal Cash
        {
            get
            {
                return this.cash;
            }
            set
            {
                // Splits FinalAmount against advance, cash and card into Balance, Refund and
                // Payment.
                this.cash = value;
                FirePropertyChanged("Cash");
            }
        }

        public decimal Card
        {
            get
            {
                return this.card;
            }
            set
            {
                // May rewrite Cash, in which case the Cash branch settles Refund.
                this.card = value;
                FirePropertyChanged("Card");
            }
        }

        public decimal Refund
        {
            get
            {
                return this.refund;
            }
            set
            {
                // Set only by the TotalAmount, Cash and AdvancePaid branches. The steps that
                // rebuild totals do not touch it.
                this.refund = value;
                FirePropertyChanged("Refund");
            }
        }

        public PartyMstData AdvanceAccount
        {
            get
            {
                return this.advanceAccount;
            }
            set
            {
                this.advanceAccount = value;
                FirePropertyChanged("AdvanceAccount");
            }
        }



        public long CheckinTransId
        {
            get
            {
                return this.checkinTransId;
            }
            set
            {
                this.checkinTransId = value;
                FirePropertyChanged("CheckinTransId");
            }
        }

        public int Grace
        {
            get
            {
                return this.grace;
            }
            set
            {
                // Outside edit mode, each assignment asks the view model to recount the days.
                this.grace = value;
                FirePropertyChanged("Grace");
            }
        }

        public string CheckInTime
        {
            get
            {
                return this.checkInTime;
            }
            set
            {
                this.checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }

        public string CheckOutTime
        {
            get
            {
                return this.checkOutTime;
            }
            set
            {
                this.checkOutTime = value;
                FirePropertyChanged("CheckOutTime");
            }
        }

        public int Select
        {
            get
            {
                return this.select;
            }
            set
            {
                this.select = value;
                FirePropertyChanged("Select");
            }
        }

        public string LastVNo
        {
            get
            {
                return this.lastVNo;
            }
            set
            {
                this.lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public CommonMstData RoomType
        {
            get
            {
                return this.roomType;
            }
            set
            {
                this.roomType = value;
                FirePropertyChanged("RoomType");
            }
        }

        /// <summary>
        /// Auto-properties raise no change notification and trigger no recalculation.
        /// </summary>
        public string VoucherSeries
        {
            get; set;
        }
        public int VoucherNo
        {
            get; set;
        }
        public string VoucherSeriesNo
        {
            get; set;
        }


        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                // DateAsString and DateAsddMMyyyy are not announced with this.
                this.date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Not announced when Date changes, so bindings to this string are not refreshed.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// The day-first form of the same date. It is also not announced when Date changes.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return this.date.ToString("dd-MM-yyyy");
            }
        }

        public PartyMstData Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value;
                FirePropertyChanged("Branch");
            }
        }


        public CommonMstData Executive
        {
            get
            {
                return this.executive;
            }
            set
            {
                this.executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                FirePropertyChanged("Name");
            }
        }

        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
                FirePropertyChanged("Status");
            }
        }

        public string CheckInDate
        {
            get
            {
                return this.checkInDate;
            }
            set
            {
                this.checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }

        public DateTime CheckOutDate
        {
            get
            {
                return this.checkOutDate;
            }
            set
            {
                this.checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            }
        }

        /// <summary>
        /// Not announced when CheckOutDate changes, so bindings to this string are not refreshed.
        /// </summary>
        public string CheckOutDateAsString
        {
            get
            {
                return this.checkOutDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// The day-first form of the check-out date. It is not announced when CheckOutDate changes.
        /// </summary>
        public string CheckOutDateAsddMMyyyy
        {
            get
            {
                return this.checkOutDate.ToString("dd-MM-yyyy");
            }
        }

        public string Mobile
        {
            get
            {
                return this.mobile;
            }
            set
            {
                this.mobile = value;
                FirePropertyChanged("Mobile");
            }
        }

        public CommonMstData Room
        {
            get
            {
                return this.room;
            }
            set
            {
                this.room = value;
                FirePropertyChanged("Room");
            }
        }


        public CommonMstData Purpose
        {
            get
            {
                return this.purpose;
            }
            set
            {
                this.purpose = value;
                FirePropertyChanged("Purpose");
            }
        }


        public int CheckIndays
        {
            get
            {
                return this.checkIndays;
            }
            set
            {
                // No branch. The totals use EffectiveCheckIndays.
                this.checkIndays = value;
                FirePropertyChanged("CheckIndays");
            }
        }

        public decimal TotalAmount
        {
            get
            {
                return this.totalAmount;
            }
            set
            {
                // Each assignment reruns the payment split against the stored FinalAmount.
                this.totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }



        public decimal RoomRent
        {
            get
            {
                return this.roomRent;
            }
            set
            {
                this.roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }

        public decimal Disc
        {
            get
            {
                return this.disc;
            }
            set
            {
                this.disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal DiscRate
        {
            get
            {
                return this.discRate;
            }
            set
            {
                this.discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public decimal GuestCharge
        {
            get
            {
                return this.guestCharge;
            }
            set
            {
                // The total for the stay. Its per-day figure is derived by dividing by
                // EffectiveCheckIndays when that is positive.
                this.guestCharge = value;
                FirePropertyChanged("GuestCharge");
            }
        }

        public decimal ServicesAmount
        {
            get
            {
                return this.servicesAmount;
            }
            set
            {
                this.servicesAmount = value;
                FirePropertyChanged("ServicesAmount");
            }
        }



        public decimal AdvancePaid
        {
            get
            {
                return this.advancePaid;
            }
            set
            {
                // Rebuilds FinalAmount from both rooms' stored totals before the split.
                this.advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }

        public decimal Payment
        {
            get
            {
                return this.payment;
            }
            set
            {
                // No branch. The payment branches write it as cash plus card.
                this.payment = value;
                FirePropertyChanged("Payment");
            }
        }

        public decimal Balance
        {
            get
            {
                return this.balance;
            }
            set
            {
                // No branch. Several branches write it, and the last one in a chain decides the
                // value.
                this.balance = value;
                FirePropertyChanged("Balance");
            }
        }



        public decimal DayWiseRoomRent
        {
            get
            {
                return dayWiseRoomRent;
            }
            set
            {
                // Announced only; no calculation here reads it.
                dayWiseRoomRent = value;
                FirePropertyChanged("DayWiseRoomRent");
            }
        }

        public int BasicDays
        {
            get
            {
                return basicDays;
            }
            set
            {
                // Announced only; no calculation here reads it.
                basicDays = value;
                FirePropertyChanged("BasicDays");
            }
        }
        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                // Free text, stored and announced only.
                this.remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
    }
}
