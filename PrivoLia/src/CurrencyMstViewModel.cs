/*
 * Holds the edit state for a currency master, checks that a symbol or country was given, and
 * builds the save XML. PrepareXelementData wraps the base master element inside a Mst element.
 * When a symbol or country has text, it also appends a Currency element holding one CurrencyData
 * row.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class CurrencyMstViewModel
    {
        public CurrencyMstData _curencyMstData;
        public List<MstType> GroupList { get; set; }
        //**********************Constructor***********************//
        public CurrencyMstViewModel()
        {
            _curencyMstData = new CurrencyMstData();
            GroupList = new List<MstType>();
        }
        //*********************Clearing Values*********************//
        public void ClearingValues()
        {
            // Symbol and country are not reset here.
            _curencyMstData.BaseData.Name = string.Empty;
            _curencyMstData.BaseData.Code = string.Empty;
            _curencyMstData.BaseData.Description = string.Empty;
        }



        public XElement PrepareXelementData()
        {

            XElement MainXmlElement = new XElement("Mst");
            // The base element comes from the shared master helper; the Currency element, if any,
            // is added to it and not to Mst.
            XElement Parentelement = new ListHelper().GetMasterDataXElement(_curencyMstData.BaseData);              
                   
                
                // CurrencySymbol or CurrencyCountry may be null when saving; a null value is
                // written as empty. A value made only of whitespace counts as empty, and if both are
                // empty the Currency element is left out.
                if (!string.IsNullOrWhiteSpace(_curencyMstData.CurrencySymbol) || !string.IsNullOrWhiteSpace(_curencyMstData.CurrencyCountry))
                {
                    // The outer XElement constructor takes an element and copies it, so the result
                    // is a Currency element with one CurrencyData child carrying the symbol, the
                    // country and the master ids.
                    XElement CurrencychildElement = new XElement(new XElement("Currency",       
                       new XElement("CurrencyData",
                          new XAttribute("CurrencySymbol", _curencyMstData.CurrencySymbol ?? string.Empty),
                          new XAttribute("MenuItemId", _curencyMstData.BaseData.TypeId),
                          new XAttribute("TransId", _curencyMstData.BaseData.TypeId),                       
                          new XAttribute("MstId", _curencyMstData.BaseData.Id),
                          new XAttribute("CurrencyCountry", _curencyMstData.CurrencyCountry ?? string.Empty)
                          )
                       ));
                    Parentelement.Add(CurrencychildElement);
                }
          



            MainXmlElement.Add(Parentelement);
            return MainXmlElement;
        }
//==========================Validation Section==========================//
        public bool ValidateSectionsData()
        {
            bool _isHeaderValid = false;

            // Only null is checked here, unlike the whitespace test in PrepareXelementData: with
            // the symbol set to a single space and the country null, this returns true, yet no
            // Currency element is written.
            if (_curencyMstData.CurrencyCountry != null || _curencyMstData.CurrencySymbol!=null)
            {
                _isHeaderValid = true;    
            }
      
            return _isHeaderValid;
        }

    }
}
