namespace M2XXBDLG {
}
