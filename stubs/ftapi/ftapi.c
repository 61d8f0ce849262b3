int FT_OpenUSBConnection(void) { return 1; }
