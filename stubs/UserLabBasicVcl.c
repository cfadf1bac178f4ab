/* Stand-in for the native component library that NativeModule.fb() loads: it exports only the entry
   that the function lookups are tested with. */
int CreateComponent(void) { return 0; }
