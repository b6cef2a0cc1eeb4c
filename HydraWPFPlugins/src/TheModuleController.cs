/*
 * Hydra module controller, registered under the name in its attribute, that supplies two 16-by-16,
 * 8-bit image lists as its small and large images. Both lists are created inside one component
 * container, so disposing the controller releases them through that container before the base
 * controller cleans up.
 */
using RemObjects.Hydra.WPF;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HydraWPFPlugins
{
    [RemObjects.Hydra.ModuleController(Name = "HydraWPFModuleController", Description = "Hydra wpf module controller")]
    public class TheModuleController : RemObjects.Hydra.ModuleController
    {
        private IContainer components;
        private System.Windows.Forms.ImageList smallImages;
        private System.Windows.Forms.ImageList largeImages;

        public TheModuleController()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // With disposing false the call comes from finalization, where the managed container
            // must not be touched.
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
            this.components = new System.ComponentModel.Container();

            this.smallImages = new System.Windows.Forms.ImageList(this.components);
            this.largeImages = new System.Windows.Forms.ImageList(this.components);
            // 
            // smallImages
            // 
            this.smallImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.smallImages.ImageSize = new System.Drawing.Size(16, 16);
            this.smallImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // largeImages
            // 
            this.largeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.largeImages.ImageSize = new System.Drawing.Size(16, 16);
            this.largeImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TheModuleController
            // 
            this.LargeImages = this.largeImages;
            this.SmallImages = this.smallImages;
        }

        #endregion
    }
}
