namespace AxDRAWERLib
{
    /// <summary>
    ///  Event delegate type for [_DOPOS_DrawerEvents]DataEvent
    /// </summary>
    public delegate void _DOPOS_DrawerEvents_DataEventEventHandler(object sender, _DOPOS_DrawerEvents_DataEventEvent e);
    
    /// <summary>
    ///  Event delegate type for [_DOPOS_DrawerEvents]DirectIOEvent
    /// </summary>
    public delegate void _DOPOS_DrawerEvents_DirectIOEventEventHandler(object sender, _DOPOS_DrawerEvents_DirectIOEventEvent e);
    
    /// <summary>
    ///  Event delegate type for [_DOPOS_DrawerEvents]ErrorEvent
    /// </summary>
    public delegate void _DOPOS_DrawerEvents_ErrorEventEventHandler(object sender, _DOPOS_DrawerEvents_ErrorEventEvent e);
    
    /// <summary>
    ///  Event delegate type for [_DOPOS_DrawerEvents]OutputCompleteEvent
    /// </summary>
    public delegate void _DOPOS_DrawerEvents_OutputCompleteEventEventHandler(object sender, _DOPOS_DrawerEvents_OutputCompleteEventEvent e);
    
    /// <summary>
    ///  Event delegate type for [_DOPOS_DrawerEvents]StatusUpdateEvent
    /// </summary>
    public delegate void _DOPOS_DrawerEvents_StatusUpdateEventEventHandler(object sender, _DOPOS_DrawerEvents_StatusUpdateEventEvent e);
}
