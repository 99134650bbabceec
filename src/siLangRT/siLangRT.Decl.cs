namespace siLangRT
{
    /// <summary>
    /// The declaration part of TsiLangRT: the storage file settings, the editor options and the
    /// factory singleton.
    /// </summary>
    public partial class TsiLangRT
    {
        internal string FStorageDelimiter;
        internal string FStorageFile;
        internal bool FLoadOnCreate;
        internal TRTEditorOptions FRTEditorOptions;

        public partial class RuntimeComponentFactory
        {
            public static RuntimeComponentFactory runtimeComponentSingleton;
        }
    }
}
