/*
 * Captures a form's normal-state bounds and maximized flag into plain properties that can be
 * stored, and later applies them back to a form. The placement is read and written through the
 * window-placement calls in NativeApi.NativeApiUtil, falling back to the form's Bounds and
 * WindowState when those calls fail to load. The constructor binds a form and captures at once,
 * Load binds and applies, and Save recaptures from the bound form.
 */
namespace Got.Libraries
{
	using System;
	using System.Windows.Forms;

	public class FormLayoutSettings
	{
		/// <summary>
		/// Set by the form constructor or by Load; Save and the placement helpers need it non-null.
		/// </summary>
		private Form TargetForm;

		private bool _IsMaximized = false;
		private int _FormLeft;
		private int _FormTop;
		private int _FormRight;
		private int _FormBottom;

		public FormLayoutSettings()
			: base()
		{
		}
		public FormLayoutSettings(
			Form form)
			: this()
		{
			if (form == null) {
				throw new ArgumentNullException("form");
			}
			TargetForm = form;
			SetLayout();
		}

		public bool IsMaximized
		{
			get
			{
				return _IsMaximized;
			}
			set
			{
				_IsMaximized = value;
			}
		}
		public int FormLeft
		{
			get
			{
				return _FormLeft;
			}
			set
			{
				_FormLeft = value;
			}
		}
		public int FormTop
		{
			get
			{
				return _FormTop;
			}
			set
			{
				_FormTop = value;
			}
		}
		public int FormRight
		{
			get
			{
				return _FormRight;
			}
			set
			{
				_FormRight = value;
			}
		}
		public int FormBottom
		{
			get
			{
				return _FormBottom;
			}
			set
			{
				_FormBottom = value;
			}
		}

		private bool IsSizable()
		{
			return
				TargetForm.FormBorderStyle
				==
				FormBorderStyle.Sizable
				||
				TargetForm.FormBorderStyle
				==
				FormBorderStyle.SizableToolWindow;
		}

		public void SetLayout()
		{
			var wp = new NativeApi.NativeApiUtil.WINDOWPLACEMENT();
			GetWindowPlacement(
				ref wp);
			// rcNormalPosition is the restored rectangle, so a maximized form still records the
			// size it returns to.
			IsMaximized = wp.showCmd == NativeApi.NativeApiUtil.SW_MAXIMIZE;
			FormLeft = wp.rcNormalPosition.Left;
			FormTop = wp.rcNormalPosition.Top;
			FormRight = wp.rcNormalPosition.Right;
			FormBottom = wp.rcNormalPosition.Bottom;
		}

		public void Save()
		{
			if (TargetForm == null) {
				throw new ArgumentNullException("TargetForm");
			}
			SetLayout();
		}

		public void Load(
			Form form)
		{
			if (form == null) {
				throw new ArgumentNullException("form");
			}
			TargetForm = form;
			TargetForm.StartPosition = FormStartPosition.Manual;
			var wp = new NativeApi.NativeApiUtil.WINDOWPLACEMENT();
			GetWindowPlacement(
				ref wp);
			// A fixed-size form keeps its current width and height and takes only the saved
			// position: saved left 100, top 50 with a current 400 by 300 window gives right 500,
			// bottom 350.
			if (!IsSizable()) {
				FormRight = FormLeft + (wp.rcNormalPosition.Right - wp.rcNormalPosition.Left);
				FormBottom = FormTop + (wp.rcNormalPosition.Bottom - wp.rcNormalPosition.Top);
			}
			// The showCmd read from the form is kept unless the saved state was maximized, so a
			// saved normal state does not un-maximize a form that is already maximized.
			if (IsMaximized) {
				wp.showCmd = NativeApi.NativeApiUtil.SW_MAXIMIZE;
			}
			wp.rcNormalPosition.Left = FormLeft;
			wp.rcNormalPosition.Top = FormTop;
			wp.rcNormalPosition.Right = FormRight;
			wp.rcNormalPosition.Bottom = FormBottom;
			SetWindowPlacement(
				ref wp);
		}

		/// <summary>
		/// Without user32 (Mono), the placement is read from and applied to the form's own bounds
		/// and state.
		/// </summary>
		private void GetWindowPlacement(
			ref NativeApi.NativeApiUtil.WINDOWPLACEMENT wp)
		{
			try {
				NativeApi.NativeApiUtil.GetWindowPlacement(
					TargetForm.Handle,
					ref wp);
			} catch (TypeLoadException) {
				// RestoreBounds is used for maximized or minimized forms so the stored rectangle
				// is the normal one, as rcNormalPosition would give.
				var bounds = TargetForm.WindowState == FormWindowState.Normal ? TargetForm.Bounds : TargetForm.RestoreBounds;
				wp.showCmd = TargetForm.WindowState == FormWindowState.Maximized ? NativeApi.NativeApiUtil.SW_MAXIMIZE : NativeApi.NativeApiUtil.SW_NORMAL;
				wp.rcNormalPosition = new NativeApi.NativeApiUtil.RECT { Left = bounds.Left, Top = bounds.Top, Right = bounds.Right, Bottom = bounds.Bottom };
			}
		}

		private void SetWindowPlacement(
			ref NativeApi.NativeApiUtil.WINDOWPLACEMENT wp)
		{
			try {
				NativeApi.NativeApiUtil.SetWindowPlacement(
					TargetForm.Handle,
					ref wp);
			} catch (TypeLoadException) {
				// Bounds are applied before maximizing so the normal rectangle is what the form
				// restores to.
				TargetForm.Bounds = System.Drawing.Rectangle.FromLTRB(wp.rcNormalPosition.Left, wp.rcNormalPosition.Top, wp.rcNormalPosition.Right, wp.rcNormalPosition.Bottom);
				if (wp.showCmd == NativeApi.NativeApiUtil.SW_MAXIMIZE) {
					TargetForm.WindowState = FormWindowState.Maximized;
				}
			}
		}

		public static void Load(
			Form form,
			ref FormLayoutSettings layout)
		{
			// A null layout is created from the form's current placement and handed back through
			// ref; an existing one is applied to the form.
			if (layout == null) {
				layout =
					new FormLayoutSettings(
						form);
			} else {
				layout.Load(
					form);
			}
		}
	}
}
