/*
 * Defines three master-data user controls that differ only in the integer type id each passes to
 * BaseMasterUC, taken from its matching MstTypeId enum member; DocumentType also has a constructor
 * using the base's two-argument form.
 */
using TalleTor;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    public class DocumentType : BaseMasterUC
    {
        /// <summary>
        /// Convert.ToInt32 turns the enum member into its underlying number, which the base gets as
        /// the type id.
        /// </summary>
        public DocumentType() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.DocumentType)) { }

        public DocumentType(bool forConfiguration) : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.DocumentType))
        {

        }
    }

    public class ExamsBaseMst : BaseMasterUC
    {
        public ExamsBaseMst() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExamsBaseMst)) { }        
    }

    // Exam types
    public class ExamTypesBaseMst : BaseMasterUC
    {
        public ExamTypesBaseMst() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExamTypesBaseMst)) { }        
    }    
}
