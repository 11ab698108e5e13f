/*
 * Shows a camera's picture in a Windows Forms window through an ICImagingControl. It lets the user
 * pause, refresh, copy or save a still frame, record AVI video and place a crosshair on an overlay
 * bitmap. On Load, persisted settings are applied, a device dialog is shown if the saved device is
 * not valid, and RefreshRate is set to Live. FormClosing writes the settings back. Changes to the
 * RefreshRate property start or stop the stream and re-enable menu and toolbar items. Recording
 * changes do the same through UpdateUIOnRecordingChange. ResizeImagingControl fits a 4:3 display
 * area and computes the zoom ratios that the mouse handlers use to turn mouse coordinates into
 * cursorPosition, which DrawCrosshairs paints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using TIS.Imaging;
using Talrelor.BlueWater.Camera.Properties;

namespace Talrelor.Camera
{
	public class CameraViewer : Form, ICameraViewer
	{
		#region Fields
		private IContainer components;
		private MenuStrip menuStrip;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem saveImageToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem startRecordingToolStripMenuItem;
		private ToolStripMenuItem stopRecordingToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem refreshNowToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem3;
		private ToolStripMenuItem cursorToolStripMenuItem;
		private ToolStripMenuItem alwaysOnTopToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem4;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem contentsToolStripMenuItem;
		private ToolStripMenuItem indexToolStripMenuItem;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private StatusStrip statusStrip;
		private ToolStrip toolStrip;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton startRecordingToolStripButton;
		private ToolStripButton stopRecordingToolStripButton;
		private ToolStripButton saveToolStripButton;
		private ToolStripButton copyToolStripButton;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton pauseToolStripButton;
		private ToolStripButton refreshNowToolStripButton;
		private ToolStripSeparator toolStripMenuItem5;
		private ToolStripMenuItem cursorColourToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem6;
		private ToolStripMenuItem cameraOptionsToolStripMenuItem;
		private ToolStripStatusLabel displayToolStripStatusLabel;
		private ToolStripStatusLabel recordingToolStripStatusLabel;
		private ToolStripStatusLabel cursortoolStripStatusLabel;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem pauseToolStripMenuItem;
		private ToolStripMenuItem liveToolStripMenuItem;
		private ToolStripButton liveToolStripButton;
		private ToolStripSeparator toolStripSeparator4;
		/// <summary>
		/// Fires once an hour to restart a running live stream; it is owned by components, so
		/// disposing the form stops it.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private ICImagingControl imagingControl;

		/// <summary>
		/// Starts as String.Empty from the constructor; the public setter rejects null and empty,
		/// and StartRecording replaces a name that matches no installed compressor.
		/// </summary>
		private String aviCompressorName;
		private Color cursorColor;
		/// <summary>
		/// Kept in image coordinates: the mouse handlers divide or multiply control coordinates by
		/// the zoom ratios before storing them here.
		/// </summary>
		private Point cursorPosition;
		private String deviceName;
		private Single frameRate;
		/// <summary>
		/// Zoom ratios and the two Greater flags are recomputed by ResizeImagingControl and read
		/// only by the mouse handlers to map control pixels onto image pixels.
		/// </summary>
		private Double heightZoomRatio;
		private Boolean isCursorVisible;
		/// <summary>
		/// Set by a left-button press on the image and cleared by mouse up on the control or the
		/// form, or by the mouse leaving the form.
		/// </summary>
		private Boolean isDragging;
		private Boolean isHeightGreater;
		private Boolean isRecording;
		private Boolean isWidthGreater;
		private RefreshRate refreshRate;
		private String videoFormat;
		private String videoNorm;
		private Double widthZoomRatio;
		/// <summary>
		/// The extension of the last saved still; ".jpg" puts the JPG filter first in the save
		/// dialog, and any other value puts BMP first.
		/// </summary>
		private String defaultFileExtension;
		/// <summary>
		/// Holds the rate to restore after ShowDeviceSettings closes the device dialog; it is reset
		/// to Paused once restored.
		/// </summary>
		private RefreshRate currentRefreshRate;
		private Color cursorTextColor = Color.White;
		/// <summary>
		/// -1 until ResizeImagingControl, Load, UnPauseVideo or a refresh-rate UI update assigns a
		/// real size.
		/// </summary>
		private Int32 initialHeight = -1;
		private Int32 initialWidth = -1;
		#endregion

		#region Constructor
		public CameraViewer()
		{

			InitializeComponent();
			// An empty name, not null, lets IsValidAviCompressor call ToLower on it before any
			// compressor has been chosen.
			this.aviCompressorName = String.Empty;	

		}
		#endregion

		#region Designer
		/// <summary>
		/// Disposing components also disposes timer1, which was created inside that container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup. It builds the menus, toolbar and status strip, wires their Click events,
		/// and gives the imaging control a five-buffer FrameHandlerSink in snap mode. Pause starts
		/// checked, and the overlay is placed at the device position.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CameraViewer));
			FrameHandlerSink frameHandlerSink = new FrameHandlerSink();
			this.menuStrip = new MenuStrip();
			this.fileToolStripMenuItem = new ToolStripMenuItem();
			this.saveImageToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem1 = new ToolStripSeparator();
			this.startRecordingToolStripMenuItem = new ToolStripMenuItem();
			this.stopRecordingToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem2 = new ToolStripSeparator();
			this.exitToolStripMenuItem = new ToolStripMenuItem();
			this.editToolStripMenuItem = new ToolStripMenuItem();
			this.copyToolStripMenuItem = new ToolStripMenuItem();
			this.viewToolStripMenuItem = new ToolStripMenuItem();
			this.refreshNowToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.pauseToolStripMenuItem = new ToolStripMenuItem();
			this.liveToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem3 = new ToolStripSeparator();
			this.alwaysOnTopToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem4 = new ToolStripSeparator();
			this.cursorToolStripMenuItem = new ToolStripMenuItem();
			this.cursorColourToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem6 = new ToolStripSeparator();
			this.cameraOptionsToolStripMenuItem = new ToolStripMenuItem();
			this.helpToolStripMenuItem = new ToolStripMenuItem();
			this.contentsToolStripMenuItem = new ToolStripMenuItem();
			this.indexToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem5 = new ToolStripSeparator();
			this.aboutToolStripMenuItem = new ToolStripMenuItem();
			this.statusStrip = new StatusStrip();
			this.displayToolStripStatusLabel = new ToolStripStatusLabel();
			this.recordingToolStripStatusLabel = new ToolStripStatusLabel();
			this.cursortoolStripStatusLabel = new ToolStripStatusLabel();
			this.toolStrip = new ToolStrip();
			this.saveToolStripButton = new ToolStripButton();
			this.copyToolStripButton = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.startRecordingToolStripButton = new ToolStripButton();
			this.stopRecordingToolStripButton = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.liveToolStripButton = new ToolStripButton();
			this.pauseToolStripButton = new ToolStripButton();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.refreshNowToolStripButton = new ToolStripButton();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.imagingControl = new ICImagingControl();
			this.menuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.toolStrip.SuspendLayout();
			((ISupportInitialize)this.imagingControl).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.editToolStripMenuItem,
				this.viewToolStripMenuItem,
				this.helpToolStripMenuItem});
			resources.ApplyResources(this.menuStrip, "menuStrip");
			this.menuStrip.Name = "menuStrip";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.saveImageToolStripMenuItem,
				this.toolStripMenuItem1,
				this.startRecordingToolStripMenuItem,
				this.stopRecordingToolStripMenuItem,
				this.toolStripMenuItem2,
				this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// saveImageToolStripMenuItem
			// 
			this.saveImageToolStripMenuItem.Image = Resources.saveHS;
			resources.ApplyResources(this.saveImageToolStripMenuItem, "saveImageToolStripMenuItem");
			this.saveImageToolStripMenuItem.Name = "saveImageToolStripMenuItem";
			this.saveImageToolStripMenuItem.Click += new EventHandler(this.saveImageToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// startRecordingToolStripMenuItem
			// 
			this.startRecordingToolStripMenuItem.Image = Resources.RecordHS;
			this.startRecordingToolStripMenuItem.Name = "startRecordingToolStripMenuItem";
			resources.ApplyResources(this.startRecordingToolStripMenuItem, "startRecordingToolStripMenuItem");
			this.startRecordingToolStripMenuItem.Click += new EventHandler(this.startRecordingToolStripMenuItem_Click);
			// 
			// stopRecordingToolStripMenuItem
			// 
			resources.ApplyResources(this.stopRecordingToolStripMenuItem, "stopRecordingToolStripMenuItem");
			this.stopRecordingToolStripMenuItem.Image = Resources.StopHS;
			this.stopRecordingToolStripMenuItem.Name = "stopRecordingToolStripMenuItem";
			this.stopRecordingToolStripMenuItem.Click += new EventHandler(this.stopRecordingToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.copyToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = Resources.CopyHS;
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.refreshNowToolStripMenuItem,
				this.toolStripSeparator3,
				this.pauseToolStripMenuItem,
				this.liveToolStripMenuItem,
				this.toolStripMenuItem3,
				this.alwaysOnTopToolStripMenuItem,
				this.toolStripMenuItem4,
				this.cursorToolStripMenuItem,
				this.cursorColourToolStripMenuItem,
				this.toolStripMenuItem6,
				this.cameraOptionsToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
			// 
			// refreshNowToolStripMenuItem
			// 
			this.refreshNowToolStripMenuItem.Image = Resources.Refresh;
			resources.ApplyResources(this.refreshNowToolStripMenuItem, "refreshNowToolStripMenuItem");
			this.refreshNowToolStripMenuItem.Name = "refreshNowToolStripMenuItem";
			this.refreshNowToolStripMenuItem.Click += new EventHandler(this.refreshNowToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// pauseToolStripMenuItem
			// 
			this.pauseToolStripMenuItem.Checked = true;
			this.pauseToolStripMenuItem.CheckState = CheckState.Checked;
			this.pauseToolStripMenuItem.Image = Resources.PauseHS;
			this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
			resources.ApplyResources(this.pauseToolStripMenuItem, "pauseToolStripMenuItem");
			this.pauseToolStripMenuItem.Click += new EventHandler(this.OnPausedClick);
			// 
			// liveToolStripMenuItem
			// 
			this.liveToolStripMenuItem.Image = Resources.PlayHS;
			this.liveToolStripMenuItem.Name = "liveToolStripMenuItem";
			resources.ApplyResources(this.liveToolStripMenuItem, "liveToolStripMenuItem");
			this.liveToolStripMenuItem.Click += new EventHandler(this.OnLiveClick);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			// 
			// alwaysOnTopToolStripMenuItem
			// 
			this.alwaysOnTopToolStripMenuItem.CheckOnClick = true;
			this.alwaysOnTopToolStripMenuItem.Image = Resources.WindowsHS;
			this.alwaysOnTopToolStripMenuItem.Name = "alwaysOnTopToolStripMenuItem";
			resources.ApplyResources(this.alwaysOnTopToolStripMenuItem, "alwaysOnTopToolStripMenuItem");
			this.alwaysOnTopToolStripMenuItem.Click += new EventHandler(this.alwaysOnTopToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			// 
			// cursorToolStripMenuItem
			// 
			this.cursorToolStripMenuItem.Name = "cursorToolStripMenuItem";
			resources.ApplyResources(this.cursorToolStripMenuItem, "cursorToolStripMenuItem");
			this.cursorToolStripMenuItem.Click += new EventHandler(this.cursorToolStripMenuItem_Click);
			// 
			// cursorColourToolStripMenuItem
			// 
			this.cursorColourToolStripMenuItem.Image = Resources.LineColorHS;
			this.cursorColourToolStripMenuItem.Name = "cursorColourToolStripMenuItem";
			resources.ApplyResources(this.cursorColourToolStripMenuItem, "cursorColourToolStripMenuItem");
			this.cursorColourToolStripMenuItem.Click += new EventHandler(this.cursorColorToolStripMenuItem_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			// 
			// cameraOptionsToolStripMenuItem
			// 
			this.cameraOptionsToolStripMenuItem.Image = Resources.LegendHS;
			this.cameraOptionsToolStripMenuItem.Name = "cameraOptionsToolStripMenuItem";
			resources.ApplyResources(this.cameraOptionsToolStripMenuItem, "cameraOptionsToolStripMenuItem");
			this.cameraOptionsToolStripMenuItem.Click += new EventHandler(this.cameraOptionsToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.contentsToolStripMenuItem,
				this.indexToolStripMenuItem,
				this.toolStripMenuItem5,
				this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			// 
			// contentsToolStripMenuItem
			// 
			this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
			resources.ApplyResources(this.contentsToolStripMenuItem, "contentsToolStripMenuItem");
			// 
			// indexToolStripMenuItem
			// 
			this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
			resources.ApplyResources(this.indexToolStripMenuItem, "indexToolStripMenuItem");
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new ToolStripItem[] {
				this.displayToolStripStatusLabel,
				this.recordingToolStripStatusLabel,
				this.cursortoolStripStatusLabel});
			resources.ApplyResources(this.statusStrip, "statusStrip");
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
			// 
			// displayToolStripStatusLabel
			// 
			this.displayToolStripStatusLabel.ActiveLinkColor = SystemColors.ControlText;
			this.displayToolStripStatusLabel.IsLink = true;
			this.displayToolStripStatusLabel.LinkBehavior = LinkBehavior.HoverUnderline;
			this.displayToolStripStatusLabel.LinkColor = SystemColors.ControlText;
			this.displayToolStripStatusLabel.Name = "displayToolStripStatusLabel";
			resources.ApplyResources(this.displayToolStripStatusLabel, "displayToolStripStatusLabel");
			this.displayToolStripStatusLabel.VisitedLinkColor = SystemColors.ControlText;
			this.displayToolStripStatusLabel.Click += new EventHandler(this.displayToolStripStatusLabel_Click);
			// 
			// recordingToolStripStatusLabel
			// 
			this.recordingToolStripStatusLabel.ActiveLinkColor = SystemColors.ControlText;
			this.recordingToolStripStatusLabel.IsLink = true;
			this.recordingToolStripStatusLabel.LinkBehavior = LinkBehavior.HoverUnderline;
			this.recordingToolStripStatusLabel.LinkColor = SystemColors.ControlText;
			this.recordingToolStripStatusLabel.Name = "recordingToolStripStatusLabel";
			resources.ApplyResources(this.recordingToolStripStatusLabel, "recordingToolStripStatusLabel");
			this.recordingToolStripStatusLabel.VisitedLinkColor = SystemColors.ControlText;
			this.recordingToolStripStatusLabel.Click += new EventHandler(this.recordingToolStripStatusLabel_Click);
			// 
			// cursortoolStripStatusLabel
			// 
			this.cursortoolStripStatusLabel.LinkColor = SystemColors.ControlText;
			this.cursortoolStripStatusLabel.Name = "cursortoolStripStatusLabel";
			resources.ApplyResources(this.cursortoolStripStatusLabel, "cursortoolStripStatusLabel");
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.saveToolStripButton,
				this.copyToolStripButton,
				this.toolStripSeparator2,
				this.startRecordingToolStripButton,
				this.stopRecordingToolStripButton,
				this.toolStripSeparator1,
				this.liveToolStripButton,
				this.pauseToolStripButton,
				this.toolStripSeparator4,
				this.refreshNowToolStripButton});
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.Name = "toolStrip";
			// 
			// saveToolStripButton
			// 
			this.saveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.saveToolStripButton.Image = Resources.saveHS;
			resources.ApplyResources(this.saveToolStripButton, "saveToolStripButton");
			this.saveToolStripButton.Name = "saveToolStripButton";
			this.saveToolStripButton.Click += new EventHandler(this.saveToolStripButton_Click);
			// 
			// copyToolStripButton
			// 
			this.copyToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.copyToolStripButton.Image = Resources.CopyHS;
			resources.ApplyResources(this.copyToolStripButton, "copyToolStripButton");
			this.copyToolStripButton.Name = "copyToolStripButton";
			this.copyToolStripButton.Click += new EventHandler(this.copyToolStripButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// startRecordingToolStripButton
			// 
			this.startRecordingToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.startRecordingToolStripButton.Image = Resources.RecordHS;
			resources.ApplyResources(this.startRecordingToolStripButton, "startRecordingToolStripButton");
			this.startRecordingToolStripButton.Name = "startRecordingToolStripButton";
			this.startRecordingToolStripButton.Click += new EventHandler(this.startRecordingToolStripButton_Click);
			// 
			// stopRecordingToolStripButton
			// 
			this.stopRecordingToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.stopRecordingToolStripButton, "stopRecordingToolStripButton");
			this.stopRecordingToolStripButton.Image = Resources.StopHS;
			this.stopRecordingToolStripButton.Name = "stopRecordingToolStripButton";
			this.stopRecordingToolStripButton.Click += new EventHandler(this.stopRecordingToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// liveToolStripButton
			// 
			this.liveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.liveToolStripButton.Image = Resources.PlayHS;
			resources.ApplyResources(this.liveToolStripButton, "liveToolStripButton");
			this.liveToolStripButton.Name = "liveToolStripButton";
			this.liveToolStripButton.Click += new EventHandler(this.OnLiveClick);
			// 
			// pauseToolStripButton
			// 
			this.pauseToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.pauseToolStripButton.Image = Resources.PauseHS;
			resources.ApplyResources(this.pauseToolStripButton, "pauseToolStripButton");
			this.pauseToolStripButton.Name = "pauseToolStripButton";
			this.pauseToolStripButton.Click += new EventHandler(this.OnPausedClick);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// refreshNowToolStripButton
			// 
			this.refreshNowToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.refreshNowToolStripButton.Image = Resources.Refresh;
			resources.ApplyResources(this.refreshNowToolStripButton, "refreshNowToolStripButton");
			this.refreshNowToolStripButton.Name = "refreshNowToolStripButton";
			this.refreshNowToolStripButton.Click += new EventHandler(this.refreshNowToolStripButton_Click);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 3600000;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// imagingControl
			// 
			this.imagingControl.BackColor = Color.White;
			this.imagingControl.ImageAvailableExecutionMode = EventExecutionMode.MultiThreaded;
			this.imagingControl.LiveDisplayPosition = new Point(0, 0);
			this.imagingControl.BorderStyle = BorderStyle.FixedSingle;
			this.imagingControl.DeBayerMode = DeBayerModes.EdgeSensing;
			this.imagingControl.DeBayerStartPattern = DeBayerStartPatterns.BG;
			this.imagingControl.ImageRingBufferSize = 5;
			this.imagingControl.LiveDisplayHeight = 480;
			this.imagingControl.LiveDisplayWidth = 640;
			this.imagingControl.LiveShowLastBuffer = true;
			resources.ApplyResources(this.imagingControl, "imagingControl");
			this.imagingControl.Name = "imagingControl";
			this.imagingControl.OverlayBitmapPosition = PathPositions.Device;
			frameHandlerSink.BufferCount = 5;
			frameHandlerSink.SinkModeRunning = true;
			frameHandlerSink.SnapMode = true;
			this.imagingControl.Sink = frameHandlerSink;
			this.imagingControl.MouseMove += new MouseEventHandler(this.imagingControl_MouseMove);
			this.imagingControl.MouseDown += new MouseEventHandler(this.imagingControl_MouseDown);
			this.imagingControl.MouseUp += new MouseEventHandler(this.imagingControl_MouseUp);
			this.imagingControl.DeviceLost += new EventHandler<ICImagingControl.DeviceLostEventArgs>(this.imagingControl_DeviceLost);
			// 
			// CameraViewer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.imagingControl);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.menuStrip);
			this.MainMenuStrip = this.menuStrip;
			this.Name = "CameraViewer";
			this.Load += new EventHandler(this.CameraViewer_Load);
			this.MouseUp += new MouseEventHandler(this.CameraViewer_MouseUp);
			this.SizeChanged += new EventHandler(this.CameraViewer_SizeChanged);
			this.MouseLeave += new EventHandler(this.CameraViewer_MouseLeave);
			this.FormClosing += new FormClosingEventHandler(this.CameraViewer_FormClosing);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			((ISupportInitialize)this.imagingControl).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// The setter only stores the colour; callers must call DrawCrosshairs to repaint with it.
		/// </summary>
		public Color CursorColor
		{
			get
			{
				return this.cursorColor;
			}
			set
			{
				this.cursorColor = value;
			}

		}

		/// <summary>
		/// The setter keeps the View menu check, the overlay's Enable flag and the drawing in step;
		/// when hidden, DrawCrosshairs draws nothing and the disabled overlay hides any lines left
		/// on it.
		/// </summary>
		public bool IsCursorVisible
		{
			get
			{
				return this.isCursorVisible;
			}
			set
			{
				this.isCursorVisible = value;
				cursorToolStripMenuItem.Checked = this.isCursorVisible;
				imagingControl.OverlayBitmap.Enable = value;
				DrawCrosshairs(false);
			}
		}
 
		/// <summary>
		/// Assigning the whole point repaints, but the mouse handlers write the X and Y fields
		/// directly and call DrawCrosshairs themselves.
		/// </summary>
		public Point CursorPosition
		{
			get
			{
				return this.cursorPosition;
			}
			set
			{
				this.cursorPosition = value;
				DrawCrosshairs(false);
			}
		}
		
		public RefreshRate RefreshRate
		{
			get
			{
				return this.refreshRate;
			}
 			// While no device is valid the value is dropped, so the getter keeps returning the old
 			// rate. Live and ContinuousSnapshot start the live stream. Paused stops it, so the
 			// last frame stays on show.
 			set
			{
				if(!this.imagingControl.DeviceValid)
					return;
				this.refreshRate = value;
				if(value == RefreshRate.Live || value == RefreshRate.ContinuousSnapshot)
				{
					this.imagingControl.LiveStart();
				}
				else
					this.imagingControl.LiveStop();
				// After every accepted change the crosshair is redrawn and the menu, toolbar and
				// status label states are recomputed from the new rate.
				DrawCrosshairs(false);
				UpdateUIOnRefreshRateChange();
 			}
		}

		/// <summary>
		/// LoadApplicationSettings checks for an empty saved name first, because an empty value
		/// here throws ArgumentNullException.
		/// </summary>
		public String AviCompressorName
		{
			get
			{
				return this.aviCompressorName;
			}
			set
			{
				if(String.IsNullOrEmpty(value))
				{
					throw new ArgumentNullException("AviCompressorName");
				}
				this.aviCompressorName = value;
			}
		}
		
		public Color CursorTextColor
		{
			get
			{
				return this.cursorTextColor;
			}
			set
			{
				this.cursorTextColor = value;
			}
		}

		/// <summary>
		/// The name goes straight to the control with no check; whether it opened is seen
		/// afterwards through DeviceValid.
		/// </summary>
		public String DeviceName
		{
			get
			{
				return this.deviceName;
			}
			set
			{
				this.deviceName = value;
				this.imagingControl.Device = this.deviceName;
			}
		}
		
		/// <summary>
		/// The norm is stored even without a valid device. With one, live video is stopped around
		/// the change and restarted only if it was running before.
		/// </summary>
		public String VideoNorm
		{
			get
			{
				return this.videoNorm;
			}
			set
			{
				if(String.IsNullOrEmpty(value))
				{
					throw new ArgumentNullException("VideoNorm");
				}
				this.videoNorm = value;
				if(!this.imagingControl.DeviceValid)
					return;

				Boolean wasVideoRunning = this.imagingControl.LiveVideoRunning;
				if(wasVideoRunning)
					this.imagingControl.LiveStop();

				this.imagingControl.VideoNorm = this.videoNorm;

				if(wasVideoRunning)
					this.imagingControl.LiveStart();
			}
		}
		
		/// <summary>
		/// Live video is stopped before the value is stored, even when no device is valid. After
		/// the format is applied, the stream is restarted only for RefreshRate.Live, so a
		/// ContinuousSnapshot stream stays stopped.
		/// </summary>
		public String VideoFormat
		{
			get
			{
				return this.videoFormat;
			}
			set
			{
				if(String.IsNullOrEmpty(value))
				{
					throw new ArgumentNullException("VideoFormat");
				}
				if(this.imagingControl.LiveVideoRunning)
					this.imagingControl.LiveStop();
				this.videoFormat = value;
				if(!this.imagingControl.DeviceValid)
					return;
				
				this.imagingControl.VideoFormat  = this.videoFormat;
				if(this.RefreshRate == RefreshRate.Live)
					this.imagingControl.LiveStart();
			}
		}
		
		/// <summary>
		/// Applied to the device at once; LoadApplicationSettings wraps this assignment in a catch
		/// for ICException.
		/// </summary>
		public Single FrameRate
		{
			get
			{
				return this.frameRate;
			}
			set
			{
				this.frameRate = value;
				this.imagingControl.DeviceFrameRate = this.frameRate;
			}
		}

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Live video is paused so the snapped frame is not overwritten while it is copied.
		/// UnPauseVideo then restores the stream and resizes the display. With a ContinuousSnapshot
		/// rate the stream is left running during the snap.
		/// </summary>
		public void CopyImage()
		{
			Boolean wasLive = false;
			if(!this.imagingControl.DeviceValid)
				return;
			if(this.refreshRate == RefreshRate.Live)
			{
				wasLive = true;
				this.PauseVideo();
			}
			// Copies the latest frame into ImageActiveBuffer; the clipboard is set only if that
			// buffer exists.
			this.imagingControl.MemorySnapImage();

			if(this.imagingControl.ImageActiveBuffer != null)
				Clipboard.SetImage(this.imagingControl.ImageActiveBuffer.Bitmap);

			if(wasLive)
				this.UnPauseVideo();
		}

		/// <summary>
		/// A start followed by a stop pulls one fresh frame while paused; LiveShowLastBuffer, set
		/// in the designer, keeps that frame on screen after the stop.
		/// </summary>
		public void RefreshImage()
		{
			if(!this.imagingControl.DeviceValid)
				return;
			this.imagingControl.LiveStart();
			this.imagingControl.LiveStop();
		}

		public void SaveImage()
		{
			if(!this.imagingControl.DeviceValid)
				return;
			Boolean wasLive = false;
			if(this.refreshRate == RefreshRate.Live)
			{
				wasLive = true;
				this.PauseVideo();
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.AddExtension = true;
			// The filter order follows the last saved extension, so the first filter, and with it
			// the default extension, matches what the user chose last time.
			if(this.defaultFileExtension == ".jpg")
			{
				saveFileDialog.DefaultExt = "jpg";
				saveFileDialog.Filter = "JPG Images (*.jpg)|*.jpg|BMP Images (*.bmp)|*.bmp";
			}
			else
			{
				saveFileDialog.DefaultExt = "bmp";
				saveFileDialog.Filter = "BMP Images (*.bmp)|*.bmp|JPG Images (*.jpg)|*.jpg";
			}
			
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.RestoreDirectory = true;
	
			// The frame is snapped before the dialog opens, so the file holds the picture from
			// when Save was chosen, not from when the dialog closed.
			this.imagingControl.MemorySnapImage();
			if(saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				String extension = Path.GetExtension(saveFileDialog.FileName);
				// Stored before the switch, so an unsupported extension such as ".png" is
				// remembered too and makes BMP the first filter next time.
				this.defaultFileExtension = extension;
				// Lowercased so a name like "A.JPG" still saves as JPEG. JPEG is written at
				// quality 100, and any other extension only shows an error.
				switch(extension.ToLower(CultureInfo.CurrentCulture))
				{
					case ".bmp":
						this.imagingControl.MemorySaveImage(saveFileDialog.FileName);
						break;
					case ".jpg":
						this.imagingControl.ImageActiveBuffer.SaveAsJpeg(saveFileDialog.FileName, 100);
						break;
					default:
						MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resources.ErrorInvalidExtension, extension),
										this.Text,
										MessageBoxButtons.OK,
										MessageBoxIcon.Error);
						break;
				}
			}
			if(wasLive)
			{
				UnPauseVideo();
			}
		}
		
		/// <summary>
		/// Checks run in this order: device, at least one compressor, a valid compressor name, then
		/// the output file. Cancelling the compressor dialog falls back to the first installed
		/// compressor after an error message.
		/// </summary>
		public void StartRecording()
		{
			if(!this.imagingControl.DeviceValid)
				return;
			if(this.imagingControl.AviCompressors.Length == 0)
			{
				MessageBox.Show(Resources.ErrorCompressorsUnavailable,
								this.Text,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				return;
			}
			if(!this.IsValidAviCompressor())
			{
				String theAviCompressorName = this.GetAviCompressorName();
				if(!String.IsNullOrEmpty(theAviCompressorName))
				{
					this.aviCompressorName = theAviCompressorName;
				}
				else
				{
					MessageBox.Show(Resources.ErrorCompressorNotSelected,
									this.Text,
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
					this.aviCompressorName = this.imagingControl.AviCompressors[0].Name;
				}		
			}

			SaveFileDialog fileDialog = new SaveFileDialog();
			fileDialog.Filter = "AVI Images (*.avi)|*.avi";
			fileDialog.OverwritePrompt = true;

			// Cancelling the file dialog leaves recording off, although a compressor picked above
			// has already been stored.
			if(fileDialog.ShowDialog() != DialogResult.OK)
				return;

			// Live display is stopped before AviStartCapture starts the capture into the chosen
			// file.
			if(this.imagingControl.LiveVideoRunning)
				this.imagingControl.LiveStop();

			this.imagingControl.AviStartCapture(fileDialog.FileName, this.aviCompressorName);
			this.isRecording = true;
			this.UpdateUIOnRecordingChange();
		}
		
		/// <summary>
		/// The capture is stopped only while the control reports live video running. Afterwards the
		/// stream is restarted only for a Live refresh rate.
		/// </summary>
		public void StopRecording()
		{
			if(this.imagingControl.LiveVideoRunning)
			{
				this.imagingControl.AviStopCapture();
				this.imagingControl.LiveStop();
			}
			if(this.refreshRate == RefreshRate.Live)
				this.imagingControl.LiveStart();
			this.isRecording = false;
			this.UpdateUIOnRecordingChange();
		}
		
		/// <summary>
		/// Fits the largest 4:3 area that the client area holds below the menu, tool and status
		/// strips, then centres it. Example: an 800x600 client with 100 pixels of strips gives 500
		/// of usable height, so width 500*4/3 = 666. That is within 800, so the area is 666x500
		/// with Left (800-666)/2 = 67. Minimized windows, zero-sized controls and invalid devices
		/// are skipped.
		/// </summary>
		public void ResizeImagingControl()
		{
			if(this.WindowState == FormWindowState.Minimized ||
				this.imagingControl.Width == 0 ||
				this.imagingControl.Height == 0 ||
				!this.imagingControl.DeviceValid)
				return;
			if(this.WindowState == FormWindowState.Maximized ||
			   this.WindowState == FormWindowState.Minimized ||
			   this.WindowState == FormWindowState.Normal)
			{
				// The early return has already excluded Minimized, so the saved sizes here become
				// the device image size.
				this.initialHeight = this.imagingControl.ImageHeight;
				this.initialWidth = this.imagingControl.ImageWidth;
							
			}
			Rectangle bounds = this.imagingControl.Parent.ClientRectangle;

			Int32 width;
			Int32 height;
			
			Int32 deviceWidth = bounds.Width;
			Int32 deviceHeight = bounds.Height - this.menuStrip.Height -
			                     this.statusStrip.Height - this.toolStrip.Height;
			
			// Wider than tall: limited by height, unless 4/3 of it overflows the width. Example: a
			// 700x600 usable area gives 800 wide, which is too wide, so the result is 700x525.
			if(deviceWidth > deviceHeight)
			{
				height = deviceHeight;
				width = height*4/3;
				if(width > deviceWidth)
				{
					width = deviceWidth;
					height = deviceWidth*3/4;
				}

				this.imagingControl.Width = width;
				this.imagingControl.Height = height;
			}
			else
			{
				// Tall or square: limited by width, e.g. 400 wide gives 400*3/4 = 300 high.
				width = deviceWidth;
				height = deviceWidth*3/4;
			}
			this.imagingControl.Width = width;
			this.imagingControl.Height = height;
			
			if(this.initialWidth > this.imagingControl.ImageWidth)
			{
				this.widthZoomRatio = (Double)this.initialWidth/this.imagingControl.Width;
				this.isWidthGreater = true;
			}
			else
			{
				// Example: a 666-wide display over a 640-wide image gives a ratio of about 1.04,
				// and mouse x 333 maps to image x 320.
				this.widthZoomRatio = (Double)this.imagingControl.Width/this.initialWidth;
				this.isWidthGreater = false;
			}
			
			if(this.initialHeight > this.imagingControl.ImageHeight)
			{
				this.heightZoomRatio = (Double)this.initialHeight/this.imagingControl.Height;
				this.isHeightGreater = true;
			}
			else
			{
				this.heightZoomRatio = (Double)this.imagingControl.Height/this.initialHeight;
				this.isHeightGreater = false;
			}

			if(this.imagingControl.DeviceValid)
			{						
				try
				{
					// An ICException from setting the live display size is ignored, so centring
					// and the crosshair redraw below still run.
					this.imagingControl.LiveDisplayWidth = this.imagingControl.Width;
					this.imagingControl.LiveDisplayHeight = this.imagingControl.Height;
				}
				catch (ICException)
				{
				}
			}
			
			this.imagingControl.Left = (bounds.Width - width)/2;
			// The toolbar height is added before halving, which moves the display down by half a
			// toolbar.
			this.imagingControl.Top = ((bounds.Height - height) + this.toolStrip.Height)/2;

			// Setting the flag through the property, off and back on when it was visible, re-runs
			// its setter so the overlay is re-enabled and the crosshair redrawn at the new size.
			Boolean isVisible = this.isCursorVisible;
			if(isVisible)
				this.IsCursorVisible = false;
			this.IsCursorVisible = isVisible;
		}

		/// <summary>
		/// Each call clears the overlay to its drop-out colour and draws new lines. Because Load
		/// sets the overlay to chroma-key drop-out, the cleared area is transparent. With
		/// showDragEffect the clear is skipped, so earlier crosshairs stay and leave a trail.
		/// </summary>
		public void DrawCrosshairs(Boolean showDragEffect)
		{
			OverlayBitmap bitmapOverlay = this.imagingControl.OverlayBitmap;
			if(this.isCursorVisible)
			{
				if(!showDragEffect)
					bitmapOverlay.Fill(bitmapOverlay.DropOutColor);
		
				Int32 x = this.cursorPosition.X;
				Int32 y = this.cursorPosition.Y;

				// The clear above has already run, so with a zero display size the overlay is left
				// empty.
				if(this.imagingControl.LiveDisplayWidth == 0 || this.imagingControl.LiveDisplayHeight == 0)
					return;
				// Maximized windows get single 60-pixel lines. Other windows get 80-pixel lines
				// drawn three times, offset by one pixel, to make them three pixels thick.
				if(this.WindowState == FormWindowState.Maximized)
				{
					bitmapOverlay.DrawLine(this.cursorColor, x, y - 30, x, y + 30);
					bitmapOverlay.DrawLine(this.cursorColor, x - 30, y, x + 30, y);
				}
				else
				{
					bitmapOverlay.DrawLine(this.cursorColor, x, y - 40, x, y + 40);
					bitmapOverlay.DrawLine(this.cursorColor, x - 40, y, x + 40, y);
					
					bitmapOverlay.DrawLine(this.cursorColor, x - 1, y - 40, x - 1, y + 40);
					bitmapOverlay.DrawLine(this.cursorColor, x + 1, y - 40, x + 1, y + 40);
					
					bitmapOverlay.DrawLine(this.cursorColor, x - 40, y - 1,  x + 40, y - 1);
					bitmapOverlay.DrawLine(this.cursorColor, x - 40, y + 1,  x + 40, y + 1);
				}

				this.cursortoolStripStatusLabel.Text = String.Format(CultureInfo.CurrentCulture, Resources.CursorPositionStatus, x, y);
		
			}
		}
		#endregion

		#region Private_Methods
		/// <summary>
		/// With Live and not recording, Live and Refresh are disabled and Pause and the cursor
		/// items enabled. With any other rate and not recording, Live and Refresh are enabled, and
		/// Pause and the cursor items disabled. While recording, Live, Pause, Refresh, Copy and
		/// Save are disabled.
		/// </summary>
		private void UpdateUIOnRefreshRateChange()
		{
			Boolean continueCapture = (this.refreshRate == RefreshRate.Live);
			this.liveToolStripMenuItem.Enabled = !continueCapture && !this.isRecording;
			this.liveToolStripMenuItem.Checked = false;
			this.liveToolStripButton.Enabled = !continueCapture && !this.isRecording;

			this.pauseToolStripButton.Enabled = continueCapture && !this.isRecording;
			this.pauseToolStripMenuItem.Enabled = continueCapture && !this.isRecording;
			this.pauseToolStripMenuItem.Checked = false;

			this.copyToolStripMenuItem.Enabled = !this.isRecording;
			this.copyToolStripButton.Enabled = !this.isRecording;

			this.saveImageToolStripMenuItem.Enabled = !this.isRecording;
			this.saveToolStripButton.Enabled = !this.isRecording;

			this.refreshNowToolStripMenuItem.Enabled = 	!continueCapture && !this.isRecording;
			this.refreshNowToolStripButton.Enabled = !continueCapture && !this.isRecording;

			this.cursorToolStripMenuItem.Enabled = continueCapture || this.isRecording;
			this.cursorColourToolStripMenuItem.Enabled = continueCapture || this.isRecording;

			this.imagingControl.Refresh();

			this.displayToolStripStatusLabel.Text = String.Format(CultureInfo.CurrentCulture, Resources.DisplayStatus,
			                                                      continueCapture ? Resources.Live : Resources.Paused);
			// The cursor coordinates label shows only with a visible cursor, and only for Live,
			// ContinuousSnapshot or while recording.
			this.cursortoolStripStatusLabel.Visible = (this.isCursorVisible &&
			                                           (this.RefreshRate == RefreshRate.Live || this.RefreshRate == RefreshRate.ContinuousSnapshot || this.isRecording));
			// These take the control's display size here, and later calls to ResizeImagingControl
			// replace them with the image size.
			this.initialHeight = this.imagingControl.Height;
			this.initialWidth = this.imagingControl.Width;
		}

		/// <summary>
		/// Sets the recording items first. UpdateUIOnRefreshRateChange then runs and sets the
		/// pause, live and cursor items again, so its values are the ones that stay.
		/// </summary>
		private void UpdateUIOnRecordingChange()
		{
			this.startRecordingToolStripMenuItem.Enabled = !this.isRecording;
			this.startRecordingToolStripButton.Enabled = !this.isRecording;

			this.stopRecordingToolStripMenuItem.Enabled = this.isRecording;
			this.stopRecordingToolStripButton.Enabled = this.isRecording;

			this.cameraOptionsToolStripMenuItem.Enabled = !this.isRecording;

			this.displayToolStripStatusLabel.Enabled = !this.isRecording;

			this.pauseToolStripMenuItem.Enabled = !this.isRecording;
			this.liveToolStripMenuItem.Enabled = !this.isRecording;

			Boolean showCursor = (this.isRecording || this.refreshRate == RefreshRate.Live);
			this.cursorColourToolStripMenuItem.Enabled = showCursor;
			this.cursorToolStripMenuItem.Enabled = showCursor;

			this.UpdateUIOnRefreshRateChange();
			this.UpdateRecordingStatus();

		}

		private void UpdateRecordingStatus()
		{
			this.recordingToolStripStatusLabel.Text = String.Format(CultureInfo.CurrentCulture, Resources.RecordingStatus, 
			                                                        this.isRecording ? Resources.On : Resources.Off);
		}

		/// <summary>
		/// Window position and size are saved only in the Normal state, so a maximized size is
		/// never stored. Device, norm, format and frame rate are saved only when the device is
		/// valid, which keeps the earlier values otherwise.
		/// </summary>
		private void SaveApplicationSettings()
		{
			Settings.Default.AviCompressorName = this.aviCompressorName;
			Settings.Default.CursorVisible = this.isCursorVisible;
			Settings.Default.CursorPosition = this.cursorPosition;
			Settings.Default.WindowBackColor = this.imagingControl.BackColor;
			Settings.Default.CursorColor = this.cursorColor;
			Settings.Default.DefaultFileExtension = this.defaultFileExtension;
			if(this.WindowState == FormWindowState.Normal)
			{
				Settings.Default.WindowPosition = this.Location;
				Settings.Default.WindowSize = this.Size;
			}

			Settings.Default.WindowTopMost = this.TopMost;
			if(this.imagingControl.DeviceValid)
			{
				Settings.Default.DeviceName = this.imagingControl.Device;
				Settings.Default.VideoNorm = this.imagingControl.VideoNorm;
				Settings.Default.VideoFormat = this.imagingControl.VideoFormat;
				Settings.Default.FrameRate = this.imagingControl.DeviceFrameRate;	
			}			

			Settings.Default.Save();
		}

		/// <summary>
		/// Order matters here. DeviceName comes before norm, format and frame rate because those
		/// setters act only on a valid device. Size is set before Location because
		/// GetWindowLocation reads this.Size. Colour and position are set before IsCursorVisible so
		/// its redraw uses them.
		/// </summary>
		private void LoadApplicationSettings()
		{
			if(!String.IsNullOrEmpty(Settings.Default.AviCompressorName))
			{
				this.AviCompressorName = Settings.Default.AviCompressorName;
			}
			if(!String.IsNullOrEmpty(Settings.Default.DeviceName))
			{
				this.DeviceName =  Settings.Default.DeviceName;
			}
			if(!String.IsNullOrEmpty(Settings.Default.VideoNorm))
			{
				this.VideoNorm = Settings.Default.VideoNorm;
			}
			if(!String.IsNullOrEmpty(Settings.Default.VideoFormat))
			{
				this.VideoFormat = Settings.Default.VideoFormat;
			}
			try
			{
				this.FrameRate = Settings.Default.FrameRate;
			}
			catch (ICException)
			{
			}
			this.imagingControl.BackColor = Settings.Default.WindowBackColor;
			this.Size = this.GetWindowSize(Settings.Default.WindowSize);
			this.Location = this.GetWindowLocation(Settings.Default.WindowPosition);
			this.CursorColor = Settings.Default.CursorColor;
			this.CursorPosition = Settings.Default.CursorPosition;
			this.IsCursorVisible = Settings.Default.CursorVisible;
			this.TopMost = Settings.Default.WindowTopMost;
			this.alwaysOnTopToolStripMenuItem.Checked = this.TopMost;
			if(!String.IsNullOrEmpty(Settings.Default.DefaultFileExtension))
			{
				this.defaultFileExtension = Settings.Default.DefaultFileExtension;
			}
		}

		/// <summary>
		/// Negative coordinates become 100, and the window is pulled back inside the primary
		/// monitor. Example: x 1500 with an 800-wide window on a 1920-wide monitor becomes 1120.
		/// </summary>
		private Point GetWindowLocation(Point location)
		{
			Int32 x = location.X < 0 ? 100 : location.X;
			Int32 y = location.Y < 0 ? 100 : location.Y;
			
			if(x + this.Size.Width > SystemInformation.PrimaryMonitorSize.Width)
			{
				x = SystemInformation.PrimaryMonitorSize.Width - this.Size.Width;
			}
			if(y + this.Size.Height > SystemInformation.PrimaryMonitorSize.Height)
			{
				y = SystemInformation.PrimaryMonitorSize.Height - this.Size.Height;
			}
			return new Point(x,y);
		}
		
		/// <summary>
		/// Each dimension is capped at the primary monitor's size, e.g. a saved 2500x900 on a
		/// 1920x1080 monitor becomes 1920x900.
		/// </summary>
		private Size GetWindowSize(Size size)
		{
			Int32 width = size.Width > SystemInformation.PrimaryMonitorSize.Width ? SystemInformation.PrimaryMonitorSize.Width : size.Width;
			Int32 height = size.Height > SystemInformation.PrimaryMonitorSize.Height ? SystemInformation.PrimaryMonitorSize.Height : size.Height;
			return new Size(width, height);
		}

		/// <summary>
		/// Compares names case-insensitively against every installed compressor; with no
		/// compressors it returns false.
		/// </summary>
		private Boolean IsValidAviCompressor()
		{
			foreach(AviCompressor compressor in this.imagingControl.AviCompressors)
			{
				if(compressor.Name.ToLower().Equals(this.aviCompressorName.ToLower()))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns String.Empty when the dialog is cancelled, which StartRecording treats as no
		/// choice.
		/// </summary>
		private String GetAviCompressorName()
		{
			using(SelectAviCompressor dlg = new SelectAviCompressor())
			{
				dlg.AviCompressors = this.imagingControl.AviCompressors;
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					return dlg.AviCompressorName;
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Returns true only when a valid device remains after the settings dialog. A
		/// DeviceInvalidVideoFormat error reopens the dialog by recursion, which repeats until the
		/// user picks a usable format or another error ends it.
		/// </summary>
		public Boolean ShowDeviceSettings()
		{
			if(this.imagingControl.Devices.Length <= 0)
			{
				MessageBox.Show(Resources.ErrorDeviceUnavailable,
				                this.Text,
				                MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				return false;
			}
			
			// The current rate is remembered so it can be restored once the device dialog closes.
			// currentRefreshRate is only updated when video is running; otherwise the value left
			// by the call that reopened the dialog, or Paused, is restored.
			Boolean wasVideoRunning = this.imagingControl.LiveVideoRunning;
			if(wasVideoRunning)
			{
				if(this.RefreshRate == RefreshRate.Live)
					this.currentRefreshRate = RefreshRate.Live;
				else
					this.currentRefreshRate = RefreshRate.Paused; 
				this.RefreshRate = RefreshRate.Paused;
			}
			
			try
			{
				this.imagingControl.LiveStop();
				
				this.imagingControl.ShowDeviceSettingsDialog();
				
				if(!this.imagingControl.DeviceValid)
					return false;
				// Restoring Paused stops live video through the RefreshRate setter, while Live
				// starts it again.
				this.RefreshRate = this.currentRefreshRate;
				this.currentRefreshRate = RefreshRate.Paused;
				this.imagingControl.Refresh();
				
				// The new device's image size is stored before resizing, so the zoom ratios match
				// the new format.
				this.initialHeight = this.imagingControl.ImageHeight;
				this.initialWidth = this.imagingControl.ImageWidth;
				this.ResizeImagingControl();

				return true;
			}
			catch (ICException ex)
			{
				if(ex.ErrorCode == ICException.ErrorCodes.DeviceInvalidVideoFormat)
				{
					MessageBox.Show(Resources.ErrorInvalidVideoFormat,
					                this.Text,
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
					return this.ShowDeviceSettings();
				}
				
				// The OK/Cancel result is ignored; the method returns false either way.
				MessageBox.Show(ex.Message,
				                this.Text,
				                MessageBoxButtons.OKCancel,
				                MessageBoxIcon.Error);
				return false;
			}

		}
	
		#endregion

		#region Controls_Events

		private void startRecordingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.StartRecording();
		}

		private void saveImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SaveImage();
		}
		
		private void stopRecordingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.StopRecording();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.CopyImage();
		}

		private void refreshNowToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.RefreshImage();
		}

		private void cursorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.IsCursorVisible = !this.isCursorVisible;
		}

		private void alwaysOnTopToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.TopMost = alwaysOnTopToolStripMenuItem.Checked;
		}

		private void cameraOptionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ShowDeviceSettings();
			// After the dialog the crosshair is redrawn only when it is visible and the rate is
			// Live.
			if(this.isCursorVisible && this.refreshRate == RefreshRate.Live)
				this.DrawCrosshairs(false);
		}

		/// <summary>
		/// Closes at once when no camera is installed. Otherwise it loads settings and falls back
		/// to the device dialog if the saved device does not open, closing if that fails. It then
		/// starts Live, turns off the control's default display size so ResizeImagingControl
		/// controls it, and sets the overlay for transparent drop-out.
		/// </summary>
		private void CameraViewer_Load(object sender, EventArgs e)
		{
			if(this.imagingControl.Devices.Length <= 0)
			{
				MessageBox.Show(Resources.ErrorDeviceUnavailable,
				                this.Text,
				                MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				this.Close();
				return;
			}
			this.MinimumSize = new Size(350,350);
			this.isRecording = false;
			this.LoadApplicationSettings();

			if(!this.imagingControl.DeviceValid)
			{
				Boolean deviceSettingsSelected = this.ShowDeviceSettings();
				if(!deviceSettingsSelected)
				{
					this.Close();
					return;
				}
			}
			this.RefreshRate = RefreshRate.Live;
			this.imagingControl.LiveDisplayDefault = false;
			this.imagingControl.OverlayBitmap.ColorMode = OverlayColorModes.UseChromaKeyDropOut | OverlayColorModes.UseRGBValues;
			this.initialHeight = this.imagingControl.ImageHeight;
			this.initialWidth = this.imagingControl.ImageWidth;

			this.UpdateUIOnRefreshRateChange();
			this.ResizeImagingControl();
			this.UpdateRecordingStatus();
			// Contents and Index have no Click handlers, so they are hidden.
			this.contentsToolStripMenuItem.Visible = false;
			this.indexToolStripMenuItem.Visible = false;

		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show(Resources.Copyright, 
			                this.Text, 
			                MessageBoxButtons.OK,
			                MessageBoxIcon.Information);
		}

		private void CameraViewer_SizeChanged(object sender, EventArgs e)
		{
			this.ResizeImagingControl();
		}

		#endregion

		#region Camera_And_Form_Others_Events
		/// <summary>
		/// Clearing Device makes DeviceValid false, which the public methods check before touching
		/// the camera. An ICException with NoDriverDialog is not shown to the user.
		/// </summary>
		private void imagingControl_DeviceLost (object sender, ICImagingControl.DeviceLostEventArgs e)
		{
			try
			{
				MessageBox.Show(Resources.ErrorLostConnection,
				                this.Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				this.imagingControl.Device = String.Empty;
			}
			catch (ICException ex)
			{
				if(ex.ErrorCode != ICException.ErrorCodes.NoDriverDialog)
				{
					MessageBox.Show(ex.Message,
					                this.Text,
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
				}
			}
		}

		//------------mouse events--------------------
		private void CameraViewer_MouseUp (object sender, MouseEventArgs e)
		{
			this.isDragging = false;
		}	

		private void CameraViewer_MouseLeave (object sender, EventArgs e)
		{
			this.isDragging = false;
		}

		private void imagingControl_MouseUp (object sender, MouseEventArgs e)
		{
			this.isDragging = false;
		}

		/// <summary>
		/// Only active after a left press on the image. It maps the control position through the
		/// zoom ratios so the stored point is in image pixels.
		/// </summary>
		private void imagingControl_MouseMove (object sender, MouseEventArgs e)
		{
			if(this.isDragging)
			{
				if(this.isWidthGreater)
					this.cursorPosition.X = (Int32)(this.widthZoomRatio*e.X);
				else
					this.cursorPosition.X = (Int32)(e.X/this.widthZoomRatio);
				
				if(this.isHeightGreater)
					this.cursorPosition.Y = (Int32)(this.heightZoomRatio*e.Y);
				else
					this.cursorPosition.Y = (Int32)(e.Y/this.heightZoomRatio);

				// Holding Shift skips the overlay clear in DrawCrosshairs, so dragging leaves a
				// trail of crosshairs.
				Boolean showDragEffect = (ModifierKeys & Keys.Shift) != 0;
				this.DrawCrosshairs(showDragEffect);
			}
		}

		private void imagingControl_MouseDown(object sender, MouseEventArgs e)
		{
			// Clicks are ignored while live and not recording. In other states any button moves
			// the stored position, but only the left button redraws and starts a drag.
			if(this.refreshRate == RefreshRate.Live && !this.isRecording)
				return;
			if(this.isWidthGreater)
				this.cursorPosition.X = (Int32)(this.widthZoomRatio*e.X);
			else
				this.cursorPosition.X = (Int32)(e.X/this.widthZoomRatio);
			if(this.isHeightGreater)
				this.cursorPosition.Y = (Int32)(this.heightZoomRatio*e.Y);
			else
				this.cursorPosition.Y = (Int32)(e.Y/this.heightZoomRatio);
			
			if(e.Button != MouseButtons.Left)
				return;
			Boolean showDragEffect = (ModifierKeys & Keys.Shift) != 0;
			this.DrawCrosshairs(showDragEffect);
			this.isDragging = true;
		}

		private void saveToolStripButton_Click (object sender, EventArgs e)
		{
			this.SaveImage();
		}

		private void copyToolStripButton_Click (object sender, EventArgs e)
		{
			this.CopyImage();
		}

		private void startRecordingToolStripButton_Click (object sender, EventArgs e)
		{
			this.StartRecording();
		}

		private void stopRecordingToolStripButton_Click (object sender, EventArgs e)
		{
			this.StopRecording();
		}

		private void refreshNowToolStripButton_Click (object sender, EventArgs e)
		{
			this.RefreshImage();
		}

		private void cursorColorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ColorDialog colorDlg = new ColorDialog();
			if(colorDlg.ShowDialog() == DialogResult.OK)
			{
				this.CursorColor = colorDlg.Color;
				this.DrawCrosshairs(false);
			}
		}	

		/// <summary>
		/// Settings are saved before the imaging control is disposed, because saving reads its
		/// device, norm, format, frame rate and back colour.
		/// </summary>
		private void CameraViewer_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.SaveApplicationSettings();
			this.imagingControl.Dispose();
		}	

		private void displayToolStripStatusLabel_Click(object sender, EventArgs e)
		{
			// Any rate other than Live, ContinuousSnapshot included, switches to Live.
			this.RefreshRate = this.RefreshRate == RefreshRate.Live ? RefreshRate.Paused : RefreshRate.Live;
		}

		private void recordingToolStripStatusLabel_Click(object sender, EventArgs e)
		{
			if(this.isRecording)
				this.StopRecording();
			else
				this.StartRecording();
		}


		#endregion

		#region Pause_And_Live_Events

		private void OnPausedClick(object sender, EventArgs e)
		{
			this.PauseVideo();
		}

		/// <summary>
		/// Menu and toolbar Pause both come here; the RefreshRate setter stops the stream and
		/// updates the UI.
		/// </summary>
		private void PauseVideo()
		{
			this.RefreshRate = RefreshRate.Paused;
		}

		private void OnLiveClick(object sender, EventArgs e)
		{
			this.UnPauseVideo();
		}

		/// <summary>
		/// The image size is stored again and the display resized, so the zoom ratios match the
		/// stream that has just restarted.
		/// </summary>
		private void UnPauseVideo()
		{
			this.RefreshRate = RefreshRate.Live;
			this.initialHeight = this.imagingControl.ImageHeight;
			this.initialWidth = this.imagingControl.ImageWidth;
			this.ResizeImagingControl();
		}

		#endregion

		/// <summary>
		/// The designer interval is 3,600,000 ms, so once an hour the live stream is restarted.
		/// This is skipped while paused, while recording or when no device is valid.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if(this.imagingControl.DeviceValid && !this.isRecording && this.imagingControl.LiveVideoRunning)
			{
				this.imagingControl.LiveStop();
				this.imagingControl.LiveStart();
			}
		}
	}
}
