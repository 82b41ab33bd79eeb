using Charting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using App.Services;
using Alerts;
using Support;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
	/// <summary>
	/// Builds one fixed-size row panel per transaction for the paged list; rows are created on
	/// demand by index.
	/// </summary>
	internal class ItemPanelList : PageSource
	{
		private const int OutletItemWidth = 400;
		private const int OutletItemHeight = 80;
		private const int PrintLabelWidth = 250;
		private List<Transaction> OutletList = new List<Transaction>();

		public override int ItemCount()
		{
			return OutletList.Count;
		}

		public override Control GetItem(int index)
		{
			Panel itemPanel = new Panel()
			{
				Width = OutletItemWidth,
				Height = OutletItemHeight,
				BackColor = ThemeColors.PanelBackground
			};
			int iconWidth = 20, iconMargin = 8;

			Transaction outlet = OutletList[index];

			RoundedLabel checkIcon = new RoundedLabel();
			// The icon colour distinguishes credit transactions from all others.
			checkIcon.FillColor = outlet.IsCredit() ? ThemeColors.SendColor : ThemeColors.EditColor;
			checkIcon.BorderWidth = 0;
			checkIcon.Width = iconWidth;
			checkIcon.Height = iconWidth;
			checkIcon.Left = iconMargin;
			checkIcon.Top = iconMargin;
			itemPanel.Controls.Add(checkIcon);

			Label lblOutletCode = ControlFactory.CreateCaptionLabel(outlet.Describe(), 0, 0, 0, 0, AppFonts.BaseBoldFont);
			// Code and timestamp are right-aligned, so their Left is computed from the panel width
			// after the label has its size.
			lblOutletCode.Left = OutletItemWidth - lblOutletCode.Width - iconMargin;
			lblOutletCode.Top = iconMargin;
			itemPanel.Controls.Add(lblOutletCode);

			Label lbeDateTime = ControlFactory.CreateCaptionLabel(StringTable.qrs() + outlet.FormatTimestamp(), 0, 0, 0, 0, null);
			lbeDateTime.Left = OutletItemWidth - lbeDateTime.Width - iconMargin;
			lbeDateTime.Top = OutletItemHeight - lbeDateTime.Height - iconMargin;
			itemPanel.Controls.Add(lbeDateTime);

			Label lblOutletName = ControlFactory.CreateCaptionLabel(outlet.Description, 0, 0, 0, 0, null);
			lblOutletName.AutoSize = true;
			// The name is capped at the print label width and must stop short of both
			// right-aligned labels, with a margin after the icon.
			int maxNameWidth = Math.Min(PrintLabelWidth, Math.Min(lbeDateTime.Left, lblOutletCode.Left))
				- iconMargin - checkIcon.Right;
			// A zero height in MaximumSize leaves height unlimited, so a long name wraps instead
			// of overlapping the right-hand labels.
			lblOutletName.MaximumSize = new Size(maxNameWidth, 0);
			lblOutletName.Left = checkIcon.Right + iconMargin;
			lblOutletName.Top = iconMargin;
			itemPanel.Controls.Add(lblOutletName);

			return itemPanel;
		}

		public void SetItems(List<Transaction> outletList)
		{
			if (!ReferenceEquals(OutletList, outletList))
				OutletList.Clear();
			// The caller's list is kept by reference, not copied; later changes to it show up here
			// after the next NotifyChanged.
			OutletList = outletList;
			NotifyChanged();
		}
	}
}
