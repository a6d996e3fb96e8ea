// Names that the parts use for classes whose files are still on build/pending.txt, so this file is
// on it too; a line moves to GlobalUsings.cs when the file that declares its class comes in.
