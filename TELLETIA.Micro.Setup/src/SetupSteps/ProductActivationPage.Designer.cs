namespace TELLETIA.Micro.Setup.SetupSteps
{
    partial class ProductActivationPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Header;
        private System.Windows.Forms.Label label_IntroductionText;
        private System.Windows.Forms.TextBox textBox_ProductActivationKey;
        private System.Windows.Forms.Label label_ManualInput;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox_ActivationKeyValidation;
        private System.Windows.Forms.Button button_InternetActivation;
        private System.Windows.Forms.Label label_PleaseWait;
        private System.Windows.Forms.ProgressBar progressBar_Activating;
        private System.ComponentModel.BackgroundWorker backgroundWorker_ProductActivator;
        private System.Windows.Forms.Label label_ActivationKey;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductActivationPage));
            this.label_Header = new System.Windows.Forms.Label();
            this.label_IntroductionText = new System.Windows.Forms.Label();
            this.textBox_ProductActivationKey = new System.Windows.Forms.TextBox();
            this.label_ManualInput = new System.Windows.Forms.Label();
            this.button_InternetActivation = new System.Windows.Forms.Button();
            this.label_PleaseWait = new System.Windows.Forms.Label();
            this.progressBar_Activating = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker_ProductActivator = new System.ComponentModel.BackgroundWorker();
            this.label_ActivationKey = new System.Windows.Forms.Label();
            this.pictureBox_ActivationKeyValidation = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ActivationKeyValidation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Header
            // 
            resources.ApplyResources(this.label_Header, "label_Header");
            this.label_Header.Name = "label_Header";
            // 
            // label_IntroductionText
            // 
            resources.ApplyResources(this.label_IntroductionText, "label_IntroductionText");
            this.label_IntroductionText.Name = "label_IntroductionText";
            // 
            // textBox_ProductActivationKey
            // 
            resources.ApplyResources(this.textBox_ProductActivationKey, "textBox_ProductActivationKey");
            this.textBox_ProductActivationKey.Name = "textBox_ProductActivationKey";
            this.textBox_ProductActivationKey.TextChanged += new System.EventHandler(this.textBox_ProductKey_TextChanged);
            // 
            // label_ManualInput
            // 
            resources.ApplyResources(this.label_ManualInput, "label_ManualInput");
            this.label_ManualInput.Name = "label_ManualInput";
            // 
            // button_InternetActivation
            // 
            resources.ApplyResources(this.button_InternetActivation, "button_InternetActivation");
            this.button_InternetActivation.Name = "button_InternetActivation";
            this.button_InternetActivation.UseVisualStyleBackColor = true;
            this.button_InternetActivation.Click += new System.EventHandler(this.button_InternetActivation_Click);
            // 
            // label_PleaseWait
            // 
            resources.ApplyResources(this.label_PleaseWait, "label_PleaseWait");
            this.label_PleaseWait.Name = "label_PleaseWait";
            // 
            // progressBar_Activating
            // 
            resources.ApplyResources(this.progressBar_Activating, "progressBar_Activating");
            this.progressBar_Activating.Name = "progressBar_Activating";
            this.progressBar_Activating.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // backgroundWorker_ProductActivator
            // 
            this.backgroundWorker_ProductActivator.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_ProductActivator_DoWork);
            this.backgroundWorker_ProductActivator.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_ProductActivator_RunWorkerCompleted);
            // 
            // label_ActivationKey
            // 
            resources.ApplyResources(this.label_ActivationKey, "label_ActivationKey");
            this.label_ActivationKey.Name = "label_ActivationKey";
            // 
            // pictureBox_ActivationKeyValidation
            // 
            resources.ApplyResources(this.pictureBox_ActivationKeyValidation, "pictureBox_ActivationKeyValidation");
            this.pictureBox_ActivationKeyValidation.Image = global::TELLETIA.Micro.Setup.Properties.Resources.Critical;
            this.pictureBox_ActivationKeyValidation.Name = "pictureBox_ActivationKeyValidation";
            this.pictureBox_ActivationKeyValidation.TabStop = false;
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::TELLETIA.Micro.Setup.Properties.Resources.TELLETIALorbevioLogo;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // ProductActivationPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label_ActivationKey);
            this.Controls.Add(this.label_ManualInput);
            this.Controls.Add(this.progressBar_Activating);
            this.Controls.Add(this.label_PleaseWait);
            this.Controls.Add(this.button_InternetActivation);
            this.Controls.Add(this.pictureBox_ActivationKeyValidation);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.textBox_ProductActivationKey);
            this.Controls.Add(this.label_IntroductionText);
            this.Controls.Add(this.label_Header);
            this.Name = "ProductActivationPage";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ActivationKeyValidation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
