namespace renveDor
{
    using renveDor.DataHandling;
    using landaRex;
    using zalviNor;
    using zalviNor.Converter;
    using zalviNor.Settings;
    using zalviNor.Window;
    using System;
    using System.Collections;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// FeatureMapWindow
    /// </summary>
    public partial class FeatureMapWindow : ExtendedWindow
    {
        
        /// <summary>
        /// FeatureMapWindow
        /// </summary>
        public FeatureMapWindow(TicketData tData)
        {
            this.InitializeComponent();
            InitializeValues(tData);
            this.Closing += new System.ComponentModel.CancelEventHandler(FeatureMapWindow_Closing);
            zalviNor.Converter.LanguageConverter.SetLanguageBinding(this, Window.TitleProperty, "LicCenter_License_FeatureMap", "Feature map");
        }
        
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            InitUserActionRecordings();
        }
        
        protected override void OnLanguageChanged()
        {
            base.OnLanguageChanged();
        }

        private void InitializeValues(TicketData tData)
        {
            if ((tData != null))
            {
                BitArray bitArray = ConverterUtil.IntToBits((int)tData.FeatureMap);;
                if (((bitArray != null) 
                            && (bitArray.Count >= 32)))
                {
                    this.CheckBox_0.IsChecked = bitArray[0];
                    this.CheckBox_1.IsChecked = bitArray[1];
                    this.CheckBox_2.IsChecked = bitArray[2];
                    this.CheckBox_3.IsChecked = bitArray[3];
                    this.CheckBox_4.IsChecked = bitArray[4];
                    this.CheckBox_5.IsChecked = bitArray[5];
                    this.CheckBox_6.IsChecked = bitArray[6];
                    this.CheckBox_7.IsChecked = bitArray[7];
                    this.CheckBox_8.IsChecked = bitArray[8];
                    this.CheckBox_9.IsChecked = bitArray[9];
                    this.CheckBox_10.IsChecked = bitArray[10];
                    this.CheckBox_11.IsChecked = bitArray[11];
                    this.CheckBox_12.IsChecked = bitArray[12];
                    this.CheckBox_13.IsChecked = bitArray[13];
                    this.CheckBox_14.IsChecked = bitArray[14];
                    this.CheckBox_15.IsChecked = bitArray[15];
                    this.CheckBox_16.IsChecked = bitArray[16];
                    this.CheckBox_17.IsChecked = bitArray[17];
                    this.CheckBox_18.IsChecked = bitArray[18];
                    this.CheckBox_19.IsChecked = bitArray[19];
                    this.CheckBox_20.IsChecked = bitArray[20];
                    this.CheckBox_21.IsChecked = bitArray[21];
                    this.CheckBox_22.IsChecked = bitArray[22];
                    this.CheckBox_23.IsChecked = bitArray[23];
                    this.CheckBox_24.IsChecked = bitArray[24];
                    this.CheckBox_25.IsChecked = bitArray[25];
                    this.CheckBox_26.IsChecked = bitArray[26];
                    this.CheckBox_27.IsChecked = bitArray[27];
                    this.CheckBox_28.IsChecked = bitArray[28];
                    this.CheckBox_29.IsChecked = bitArray[29];
                    this.CheckBox_30.IsChecked = bitArray[30];
                    this.CheckBox_31.IsChecked = bitArray[31];
                }
            }
        }
        
        private void FeatureMapWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ReleaseUserActionRecordings();
        }
        
        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// Init the user action recordings (window placement)
        /// </summary>
        private void InitUserActionRecordings()
        {
            // Load window placement
            UserActionRecordings.InitWindowPlacement("FeatureMapWindow", this);
        }
        
        /// <summary>
        /// Release the user action recordings (window placement)
        /// </summary>
        private void ReleaseUserActionRecordings()
        {
            // Save window placement
            UserActionRecordings.ReleaseWindowPlacement("FeatureMapWindow", this);
        }
    }
}
