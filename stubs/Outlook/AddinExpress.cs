// Stand-in for Add-in Express (AddinExpress.MSO), not the product: the add-in module and its command bar,
// ribbon and context menu controls as plain components, with only the members the add-in and
// example/OutlookHost call. Registration with Office does not exist here: ADXRegister and ADXUnregister do
// nothing. The host sets HostApplication, reads the controls from GetContainer() and raises their events
// with PerformClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public enum ADXOfficeHostApp { ohaOutlook }

    public enum ADXMsoButtonStyle { adxMsoButtonIconAndCaption }

    [Flags]
    public enum ADXRibbons { adxRibbonMail = 1, adxRibbonMailRead = 2 }

    public enum ADXRibbonXControlSize { adxRibbonXControlSizeLarge }

    public delegate void ADXClick_EventHandler(object sender);

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    /// <summary>
    /// This interface is empty here, while Office's IRibbonControl carries the control's Id,
    /// Context and Tag.
    /// </summary>
    public interface IRibbonControl
    {
    }

    public class ADXAddinModule : Component
    {
        public object HostApplication { get; set; }
        public string AddinName { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        public static void ADXRegister(Type t)
        {
        }

        public static void ADXUnregister(Type t)
        {
        }
    }

    /// <summary>A control of the module; it joins the module's container, where the host finds it.</summary>
    public class ADXControl : Component
    {
        public ADXControl(IContainer container)
        {
            container.Add(this);
        }

        public string Caption { get; set; }
        public List<ADXControl> Controls { get; } = new List<ADXControl>();
    }

    public class ADXCommandBar : ADXControl
    {
        public ADXCommandBar(IContainer container) : base(container) { }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool UseForRibbon { get; set; }
    }

    public class ADXContextMenu : ADXControl
    {
        public ADXContextMenu(IContainer container) : base(container) { }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public ADXOfficeHostApp SupportedApp { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public int UpdateCounter { get; set; }
    }

    public class ADXCommandBarButton : ADXControl
    {
        public ADXCommandBarButton(IContainer container) : base(container) { }

        public string ControlTag { get; set; }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }

        public event ADXClick_EventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this);
        }
    }

    public class ADXRibbonTab : ADXControl
    {
        public ADXRibbonTab(IContainer container) : base(container) { }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
    }

    public class ADXRibbonGroup : ADXControl
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public Color ImageTransparentColor { get; set; }
    }

    public class ADXRibbonButton : ADXControl, IRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container) { }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public Color ImageTransparentColor { get; set; }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public ADXRibbonXControlSize Size { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;

        public void PerformClick()
        {
            // The button passes itself as the ribbon control and always reports pressed as false,
            // whereas in Office the control argument comes from the ribbon.
            OnClick?.Invoke(this, this, false);
        }
    }
}
