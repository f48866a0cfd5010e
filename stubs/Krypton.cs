// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.*), which no package registry serves.
// Each control is the plain WinForms control it wraps; the palette objects only hold what is set;
// there is no renderer. Only the types and members the code in src/ uses are declared.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    // Enums: the code casts numbers to them, so only a default member is named.
    public enum PaletteMode { Global }
    public enum PaletteModeManager { Global }
    public enum PaletteBackStyle { Inherit }
    public enum PaletteColorStyle { Inherit }
    public enum PaletteDrawBorders { Inherit }
    public enum PaletteRelativeAlign { Inherit }
    public enum LabelStyle { Inherit }
    public enum InheritBool { Inherit, True, False }

    public interface IPalette { }

    // Controls that keep a palette; VisualControlBase and VisualPanel forward to them.
    internal interface IPaletteTarget
    {
        IPalette Palette { get; set; }
        PaletteMode PaletteMode { get; set; }
    }

    // KryptonLabel and KryptonPanel must derive from Label and Panel, so these are not their base
    // classes: the controls convert to them explicitly, and the result forwards to the control.
    public class VisualControlBase
    {
        private readonly IPaletteTarget target;

        internal VisualControlBase(IPaletteTarget target) { this.target = target; }

        public IPalette Palette { get => target.Palette; set => target.Palette = value; }
        public PaletteMode PaletteMode { get => target.PaletteMode; set => target.PaletteMode = value; }
    }

    public class VisualPanel : VisualControlBase
    {
        internal VisualPanel(IPaletteTarget target) : base(target) { }
    }

    // Values of a label, button or check box: Text and ExtraText are shown together as the
    // control's Text, and Image goes to the control's Image.
    public class ContentValues
    {
        private readonly Control owner;
        private readonly Action<Image> setImage;
        private string text = string.Empty;
        private string extraText = string.Empty;
        private Image image;

        internal ContentValues(Control owner, Action<Image> setImage)
        {
            this.owner = owner;
            this.setImage = setImage;
        }

        public string Text { get => text; set { text = value ?? string.Empty; Show(); } }
        public string ExtraText { get => extraText; set { extraText = value ?? string.Empty; Show(); } }
        public Image Image { get => image; set { image = value; setImage(value); } }

        private void Show()
        {
            // The two strings are joined with one space, so Text "Save" and ExtraText "Ctrl+S"
            // show as "Save Ctrl+S". Krypton instead draws ExtraText as its own, separately styled
            // text.
            owner.Text = extraText.Length == 0 ? text : text.Length == 0 ? extraText : text + " " + extraText;
        }
    }

    public class KryptonForm : Form
    {
        public IPalette Palette { get; set; }
        public PaletteMode PaletteMode { get; set; }
    }

    public class KryptonLabel : Label, IPaletteTarget
    {
        public KryptonLabel() { Values = new ContentValues(this, image => Image = image); }

        public ContentValues Values { get; }
        public LabelStyle LabelStyle { get; set; }
        public IPalette Palette { get; set; }
        public PaletteMode PaletteMode { get; set; }

        public static explicit operator VisualControlBase(KryptonLabel label) { return new VisualControlBase(label); }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Values = new ContentValues(this, image => Image = image);
        }

        public ContentValues Values { get; }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Values = new ContentValues(this, image => Image = image);
        }

        public ContentValues Values { get; }
    }

    public class KryptonTextBox : TextBox { }

    public class KryptonComboBox : ComboBox { }

    public class KryptonListBox : ListBox
    {
        /// <summary>
        /// Returns the control itself, while Krypton's KryptonListBox hosts a separate inner
        /// ListBox and returns that.
        /// </summary>
        public ListBox ListBox { get { return this; } }
    }

    public class KryptonPanel : Panel, ISupportInitialize, IPaletteTarget
    {
        public PaletteBackStyle PanelBackStyle { get; set; }
        public IPalette Palette { get; set; }
        public PaletteMode PaletteMode { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        public static explicit operator VisualPanel(KryptonPanel panel) { return new VisualPanel(panel); }
    }

    public class KryptonGroup : Control, ISupportInitialize
    {
        public KryptonGroup()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            Panel = new KryptonPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
        }

        public KryptonPanel Panel { get; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    // Not a SplitContainer: its panels are sealed SplitterPanels and it rejects SplitterWidth 0.
    // Lays out two KryptonPanels itself; the splitter is only a gap and cannot be dragged.
    public class KryptonSplitContainer : Control, ISupportInitialize
    {
        private Orientation orientation = Orientation.Vertical;
        private int splitterDistance = 50;
        private int splitterWidth = 4;
        private int panel1MinSize = 25;

        public KryptonSplitContainer()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            Panel1 = new KryptonPanel();
            Panel2 = new KryptonPanel();
            Controls.Add(Panel1);
            Controls.Add(Panel2);
        }

        public KryptonPanel Panel1 { get; }
        public KryptonPanel Panel2 { get; }
        public PaletteBackStyle ContainerBackStyle { get; set; }
        public bool IsSplitterFixed { get; set; }

        public Orientation Orientation { get => orientation; set { orientation = value; PerformLayout(); } }
        public int SplitterDistance { get => splitterDistance; set { splitterDistance = Math.Max(0, value); PerformLayout(); } }
        public int SplitterWidth { get => splitterWidth; set { splitterWidth = Math.Max(0, value); PerformLayout(); } }
        public int Panel1MinSize { get => panel1MinSize; set { panel1MinSize = Math.Max(0, value); PerformLayout(); } }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Rectangle r = ClientRectangle;
            bool vertical = orientation == Orientation.Vertical;
            int length = vertical ? r.Width : r.Height;
            int first = Math.Max(0, Math.Min(Math.Max(splitterDistance, panel1MinSize), length - splitterWidth));
            int second = Math.Max(0, length - first - splitterWidth);
            if (vertical)
            {
                Panel1.SetBounds(r.X, r.Y, first, r.Height);
                Panel2.SetBounds(r.X + first + splitterWidth, r.Y, second, r.Height);
            }
            else
            {
                Panel1.SetBounds(r.X, r.Y, r.Width, first);
                Panel2.SetBounds(r.X, r.Y + first + splitterWidth, r.Width, second);
            }
        }
    }

    public class KryptonManager : Component
    {
        public KryptonManager() { }
        public KryptonManager(IContainer container) { container?.Add(this); }

        public IPalette GlobalPalette { get; set; }
        public PaletteModeManager GlobalPaletteMode { get; set; }
    }

    // Palette values: plain holders, created eagerly so chained setters never meet null.
    public class PaletteBack
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public PaletteColorStyle ColorStyle { get; set; }
    }

    public class PaletteBorder : PaletteBack
    {
        public InheritBool Draw { get; set; }
        public PaletteDrawBorders DrawBorders { get; set; }
        public int Rounding { get; set; }
        public int Width { get; set; }
    }

    public class PaletteText
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public Font Font { get; set; }
        public PaletteRelativeAlign TextH { get; set; }
        public PaletteRelativeAlign TextV { get; set; }
    }

    public class PaletteContent
    {
        public PaletteText ShortText { get; } = new PaletteText();
        public PaletteText LongText { get; } = new PaletteText();
    }

    public class PaletteDouble
    {
        public PaletteBack Back { get; } = new PaletteBack();
        public PaletteBorder Border { get; } = new PaletteBorder();
    }

    public class PaletteTriple : PaletteDouble
    {
        public PaletteContent Content { get; } = new PaletteContent();
    }

    public class PaletteButtonStyle
    {
        public PaletteTriple StateCommon { get; } = new PaletteTriple();
        public PaletteTriple StateNormal { get; } = new PaletteTriple();
        public PaletteTriple StateDisabled { get; } = new PaletteTriple();
        public PaletteTriple StateTracking { get; } = new PaletteTriple();
        public PaletteTriple StatePressed { get; } = new PaletteTriple();
        public PaletteTriple StateCheckedNormal { get; } = new PaletteTriple();
        public PaletteTriple StateCheckedTracking { get; } = new PaletteTriple();
        public PaletteTriple StateCheckedPressed { get; } = new PaletteTriple();
        public PaletteTriple OverrideDefault { get; } = new PaletteTriple();
        public PaletteTriple OverrideFocus { get; } = new PaletteTriple();
    }

    public class PaletteButtonStyles
    {
        public PaletteButtonStyle ButtonStandalone { get; } = new PaletteButtonStyle();
        public PaletteButtonStyle ButtonAlternate { get; } = new PaletteButtonStyle();
        public PaletteButtonStyle ButtonListItem { get; } = new PaletteButtonStyle();
        public PaletteButtonStyle ButtonNavigatorMini { get; } = new PaletteButtonStyle();
    }

    public class PaletteLabelStyle
    {
        public PaletteContent StateCommon { get; } = new PaletteContent();
        public PaletteContent StateNormal { get; } = new PaletteContent();
    }

    public class PaletteLabelStyles
    {
        public PaletteLabelStyle LabelCommon { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelNormalControl { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelBoldControl { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelItalicControl { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelTitleControl { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelNormalPanel { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelBoldPanel { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelItalicPanel { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelTitlePanel { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelCaptionPanel { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelToolTip { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelSuperTip { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelKeyTip { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelCustom1 { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelCustom2 { get; } = new PaletteLabelStyle();
        public PaletteLabelStyle LabelCustom3 { get; } = new PaletteLabelStyle();
    }

    public class PaletteControlStyle
    {
        public PaletteDouble StateCommon { get; } = new PaletteDouble();
        public PaletteDouble StateNormal { get; } = new PaletteDouble();
    }

    public class PaletteControlStyles
    {
        public PaletteControlStyle ControlClient { get; } = new PaletteControlStyle();
        public PaletteControlStyle ControlGroupBox { get; } = new PaletteControlStyle();
        public PaletteControlStyle ControlToolTip { get; } = new PaletteControlStyle();
        public PaletteControlStyle ControlCustom1 { get; } = new PaletteControlStyle();
    }

    public class PaletteTabStyle
    {
        public PaletteTriple StateSelected { get; } = new PaletteTriple();
        public PaletteTriple StateTracking { get; } = new PaletteTriple();
    }

    public class PaletteTabStyles
    {
        public PaletteTabStyle TabCommon { get; } = new PaletteTabStyle();
    }

    public class PaletteFormStyle
    {
        public PaletteDouble StateCommon { get; } = new PaletteDouble();
        public PaletteDouble StateActive { get; } = new PaletteDouble();
    }

    public class PaletteFormStyles
    {
        public PaletteFormStyle FormCommon { get; } = new PaletteFormStyle();
        public PaletteFormStyle FormMain { get; } = new PaletteFormStyle();
    }

    public class PalettePanelStyle
    {
        public PaletteBack StateCommon { get; } = new PaletteBack();
    }

    public class PalettePanelStyles
    {
        public PalettePanelStyle PanelCommon { get; } = new PalettePanelStyle();
        public PalettePanelStyle PanelClient { get; } = new PalettePanelStyle();
        public PalettePanelStyle PanelAlternate { get; } = new PalettePanelStyle();
    }

    public class PaletteContextMenuState
    {
        public PaletteDouble ItemHighlight { get; } = new PaletteDouble();
    }

    public class PaletteContextMenu
    {
        public PaletteContextMenuState StateHighlight { get; } = new PaletteContextMenuState();
    }

    public class KryptonPalette : Component, IPalette
    {
        public KryptonPalette() { }
        public KryptonPalette(IContainer container) { container?.Add(this); }

        public PaletteMode BasePaletteMode { get; set; }
        public PaletteButtonStyles ButtonStyles { get; } = new PaletteButtonStyles();
        public PaletteLabelStyles LabelStyles { get; } = new PaletteLabelStyles();
        public PaletteControlStyles ControlStyles { get; } = new PaletteControlStyles();
        public PaletteTabStyles TabStyles { get; } = new PaletteTabStyles();
        public PaletteFormStyles FormStyles { get; } = new PaletteFormStyles();
        public PalettePanelStyles PanelStyles { get; } = new PalettePanelStyles();
        public PaletteContextMenu ContextMenu { get; } = new PaletteContextMenu();
    }
}

namespace ComponentFactory.Krypton.Navigator
{
    // Only imported by `using`; this keeps the namespace in existence.
    internal static class NavigatorPlaceholder { }
}

namespace ComponentFactory.Krypton.Docking
{
    // Only imported by `using`; this keeps the namespace in existence.
    internal static class DockingPlaceholder { }
}
