namespace DeviceCommunication.Views
{
    public partial class DeviceListView
    {
        public DeviceListView()
        {
            InitializeComponent();
        }
    }
}
