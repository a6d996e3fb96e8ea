// Names that RalbeFen's screens use for a class that stands under another name: one alias each
// for the whole FUSIL assembly (the class stays where it is declared).
// These name classes whose files are still on build/pending.txt, so this file is on it too; a line
// moves to a GlobalUsings.cs when the file that declares its class comes into the build.
// The serial/RMA entry window: same constructor (product, qty, RMA rows, body rows, is-unique,
// edit mode), _dataSource and BarcodeGenerationUC_Loaded handler.
global using BarcodeGenerationUC = RalbeFen.Helpers.StockConvertionBarcodeGenerationUC; // 022_RalbeFen/src/Helpers/StockConvertionBarcodeGenerationUC.xaml.cs
