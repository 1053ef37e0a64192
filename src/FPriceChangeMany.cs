/*
 * A plugin form for changing product prices in one warehouse at a time. Products are listed in a
 * banded grid, and every price edit is written straight to the database. Load fills the user's
 * warehouse list, and Shown picks a warehouse and builds the stock columns. Each warehouse change
 * reloads the products and may lock the grid. Each committed price runs a parameterized command,
 * and any error text goes into the row, where the row-style handler paints it red.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;

namespace Sto_Product;

public class FPriceChangeMany : FormPlugin
{
	/// <summary>
	/// Holds the warehouse, product and stock-column tables; every fill targets this one set by
	/// table name.
	/// </summary>
	private readonly DataSet dataSet = new DataSet();

	private readonly string productsTableName = q.bw(-1959563028);

	private readonly string warehousesTableName = q.bw(-1959563011);

	private IContainer components;

	private PanelControl panelControl1;

	private SimpleButton simpleButton2;

	private GridControl gridControl1;

	private GridView gridView1;

	private RepositoryItemDateEdit repositoryItemDateEdit1;

	private RepositoryItemCalcEdit repositoryItemCalcEdit1;

	private RepositoryItemLookUpEdit repositoryItemLookUpEdit22;

	private Panel panel1;

	private LabelControl labelControl2;

	private LookUpEdit lookUpEdit112;

	private CheckEdit checkEdit61;

	private BandedGridView bandedGridView1;

	private BandedGridColumn bandedGridColumn1;

	private BandedGridColumn bandedGridColumn2;

	private BandedGridColumn bandedGridColumn3;

	private BandedGridColumn bandedGridColumn4;

	private BandedGridColumn bandedGridColumn5;

	private BandedGridColumn bandedGridColumn6;

	private BandedGridColumn bandedGridColumn7;

	private BandedGridColumn bandedGridColumn8;

	private BandedGridColumn bandedGridColumn9;

	private BandedGridColumn bandedGridColumn10;

	private BandedGridColumn bandedGridColumnPrice;

	private BandedGridColumn bandedGridColumn11;

	private BandedGridColumn bandedGridColumn12;

	private BandedGridColumn bandedGridColumn13;

	private BandedGridColumn bandedGridColumn14;

	private GridBand gridBand1;

	private GridBand gridBand3;

	private GridBand gridBand2;

	public FPriceChangeMany()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The warehouse query is built by concatenating UserID into the text. When the same-price
	/// setting is on, both the check box and the warehouse picker become read-only. isLoading is
	/// cleared only at the end, so edit-value changes raised while the data source is being bound
	/// do not reload products.
	/// </summary>
	private void FPriceChangeMany_Load(object sender, EventArgs e)
	{
		DBRes.Fill(dataSet, q.bw(-1959563058) + UserID + q.bw(-1959562819), warehousesTableName);
		lookUpEdit112.Properties.DataSource = dataSet.Tables[warehousesTableName];
		checkEdit61.Checked = DefaultSettings.IsSamePriceChecked;
		if (DefaultSettings.IsSamePriceChecked)
		{
			checkEdit61.Properties.ReadOnly = true;
			lookUpEdit112.Properties.ReadOnly = true;
		}
		bandedGridView1.OptionsBehavior.Editable = isEditable;
		isLoading = false;
	}

	private void FPriceChangeMany_Shown(object sender, EventArgs e)
	{
		// Assigning EditValue here fires lookUpEdit112_EditValueChanged, which does the first
		// product load. If the active warehouse is not in the list, the first row is used; with
		// zero rows nothing is selected and nothing loads.
		if (dataSet.Tables[warehousesTableName].Select(q.bw(-1959562810) + DefaultSettings.active_warehouse_id.ToString()).Length != 0)
		{
			lookUpEdit112.EditValue = DefaultSettings.active_warehouse_id;
		}
		else if (dataSet.Tables[warehousesTableName].Rows.Count > 0)
		{
			lookUpEdit112.EditValue = dataSet.Tables[warehousesTableName].Rows[0][q.bw(-1959562569)];
		}
		SetupStockColumns();
	}

	private void FPriceChangeMany_FormClosed(object sender, FormClosedEventArgs e)
	{
		lookUpEdit112.Select();
		lookUpEdit112.SelectAll();
		// Blocks the UI thread for 100 ms after the form closes.
		Thread.Sleep(100);
	}

	private void ReloadProducts()
	{
		// The focused handle is captured before the reload and restored afterward only if it is
		// above 0. For example, handle 5 is restored, while handle 0 or a negative handle leaves
		// focus wherever the grid puts it.
		int rowHandle = bandedGridView1.FocusedRowHandle;
		ShowLoading(delegate
		{
			LoadProducts();
		}, delegate
		{
			if (rowHandle > 0)
			{
				bandedGridView1.FocusedRowHandle = rowHandle;
			}
		});
	}

	private void SetupStockColumns()
	{
		for (int i = 0; i < bandedGridView1.Columns.Count; i++)
		{
			// The length check keeps Substring(0, 9) from throwing and skips a field name that is
			// exactly the prefix.
			if (bandedGridView1.Columns[i].FieldName.Length > 9 && bandedGridView1.Columns[i].FieldName.Substring(0, 9) == q.bw(-1959562790))
			{
				bandedGridView1.Columns[i].Visible = false;
			}
		}
		gridBand2.Visible = false;
		DBRes.Fill(dataSet, q.bw(-1959571926), q.bw(-1959571880));
		if (dataSet.Tables[q.bw(-1959571880)].Rows.Count > 0)
		{
			gridBand2.Visible = true;
		}
		// For row j, the column named prefix plus (j+1) gets that row's caption and VisibleIndex
		// j. With three rows, columns 1 to 3 show at positions 0 to 2 and the rest stay hidden.
		for (int j = 0; j < dataSet.Tables[q.bw(-1959571880)].Rows.Count; j++)
		{
			bandedGridView1.Columns[q.bw(-1959562790) + (j + 1)].Caption = dataSet.Tables[q.bw(-1959571880)].Rows[j][q.bw(-1959564084)].ToString();
			bandedGridView1.Columns[q.bw(-1959562790) + (j + 1)].VisibleIndex = j;
		}
	}

	private void lookUpEdit112_EditValueChanged(object sender, EventArgs e)
	{
		if (!isLoading)
		{
			ReloadProducts();
			bandedGridView1.OptionsBehavior.Editable = isEditable;
			// Editing is re-enabled first, then turned off with a message when the selected
			// warehouse's flag column is null or false.
			if (NULL.Contains(lookUpEdit112.GetColumnValue(q.bw(-1959571802))) || !Convert.ToBoolean(lookUpEdit112.GetColumnValue(q.bw(-1959571802))))
			{
				bandedGridView1.OptionsBehavior.Editable = false;
				MessageBox.Show(this, q.bw(-1959571792));
			}
		}
	}

	private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
	{
		// Only price cells in data rows are saved; negative handles such as the auto-filter row
		// are ignored.
		if (e.Column.FieldName != q.bw(-1959564743) || e.RowHandle < 0)
		{
			return;
		}
		DataRow dataRow = bandedGridView1.GetDataRow(e.RowHandle);
		SqlCommand sqlCommand = new SqlCommand(q.bw(-1959571751), base.Conn);
		sqlCommand.Parameters.Add(q.bw(-1959572469), SqlDbType.NVarChar, 200).Value = dataRow[q.bw(-1959563820)];
		sqlCommand.Parameters.Add(q.bw(-1959572460), SqlDbType.Int).Value = lookUpEdit112.EditValue;
		// An empty price is sent as DBNull.
		if (!NULL.Contains(dataRow[q.bw(-1959564743)]))
		{
			sqlCommand.Parameters.Add(q.bw(-1959572384), SqlDbType.Decimal).Value = dataRow[q.bw(-1959564743)];
		}
		else
		{
			sqlCommand.Parameters.Add(q.bw(-1959572384), SqlDbType.Decimal).Value = DBNull.Value;
		}
		sqlCommand.Parameters.Add(q.bw(-1959572366), SqlDbType.Bit).Value = checkEdit61.Checked;
		sqlCommand.Parameters.Add(q.bw(-1959565990), SqlDbType.Int).Value = UserID;
		sqlCommand.Parameters.Add(q.bw(-1959561305), SqlDbType.NVarChar, 500).Value = q.bw(-1959561330) + SystemInformation.ComputerName + q.bw(-1959561324) + local_macAddress + q.bw(-1959561245);
		try
		{
			sqlCommand.ExecuteNonQuery();
		}
		catch (SqlException ex)
		{
			sqlCommand.Parameters.Clear();
			sqlCommand.Dispose();
			if (CheckForInternetConnection())
			{
				dataRow[q.bw(-1959572393)] = q.bw(-1959572313) + ex.Message;
			}
			else
			{
				SetOrShowErrMsg(q.bw(-1959572334));
			}
			return;
		}
		sqlCommand.Parameters.Clear();
		sqlCommand.Dispose();
		// A successful save clears any earlier error so the row loses its red style.
		dataRow[q.bw(-1959572393)] = DBNull.Value;
		IsDBChanged = true;
	}

	private void gridView1_RowStyle(object sender, RowStyleEventArgs e)
	{
		if (e.RowHandle >= 0)
		{
			object errorText = bandedGridView1.GetRowCellValue(e.RowHandle, q.bw(-1959572393));
			// A row turns red only when its error column has non-blank text.
			if (!NULL.Contains(errorText) && errorText.ToString().Trim() != string.Empty)
			{
				e.Appearance.BackColor = Color.Red;
				e.Appearance.ForeColor = Color.White;
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The price column is the only column without AllowEdit set to false, so it is the only cell
	/// the user can edit.
	/// </summary>
	private void InitializeComponent()
	{
		panelControl1 = new PanelControl();
		simpleButton2 = new SimpleButton();
		gridControl1 = new GridControl();
		bandedGridView1 = new BandedGridView();
		gridBand1 = new GridBand();
		bandedGridColumn1 = new BandedGridColumn();
		bandedGridColumn2 = new BandedGridColumn();
		bandedGridColumn3 = new BandedGridColumn();
		bandedGridColumnPrice = new BandedGridColumn();
		repositoryItemCalcEdit1 = new RepositoryItemCalcEdit();
		gridBand2 = new GridBand();
		bandedGridColumn10 = new BandedGridColumn();
		bandedGridColumn11 = new BandedGridColumn();
		bandedGridColumn12 = new BandedGridColumn();
		bandedGridColumn13 = new BandedGridColumn();
		bandedGridColumn14 = new BandedGridColumn();
		bandedGridColumn4 = new BandedGridColumn();
		bandedGridColumn5 = new BandedGridColumn();
		bandedGridColumn6 = new BandedGridColumn();
		bandedGridColumn7 = new BandedGridColumn();
		bandedGridColumn8 = new BandedGridColumn();
		gridBand3 = new GridBand();
		bandedGridColumn9 = new BandedGridColumn();
		repositoryItemDateEdit1 = new RepositoryItemDateEdit();
		repositoryItemLookUpEdit22 = new RepositoryItemLookUpEdit();
		gridView1 = new GridView();
		panel1 = new Panel();
		checkEdit61 = new CheckEdit();
		labelControl2 = new LabelControl();
		lookUpEdit112 = new LookUpEdit();
		((ISupportInitialize)panelControl1).BeginInit();
		panelControl1.SuspendLayout();
		((ISupportInitialize)gridControl1).BeginInit();
		((ISupportInitialize)bandedGridView1).BeginInit();
		((ISupportInitialize)repositoryItemCalcEdit1).BeginInit();
		((ISupportInitialize)repositoryItemDateEdit1).BeginInit();
		((ISupportInitialize)repositoryItemDateEdit1.CalendarTimeProperties).BeginInit();
		((ISupportInitialize)repositoryItemLookUpEdit22).BeginInit();
		((ISupportInitialize)gridView1).BeginInit();
		panel1.SuspendLayout();
		((ISupportInitialize)checkEdit61.Properties).BeginInit();
		((ISupportInitialize)lookUpEdit112.Properties).BeginInit();
		SuspendLayout();
		panelControl1.BorderStyle = BorderStyles.NoBorder;
		panelControl1.Controls.Add(simpleButton2);
		panelControl1.Dock = DockStyle.Bottom;
		panelControl1.Location = new Point(0, 427);
		panelControl1.Name = q.bw(-1959560162);
		panelControl1.Size = new Size(789, 40);
		panelControl1.TabIndex = 2;
		simpleButton2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		simpleButton2.DialogResult = DialogResult.Cancel;
		simpleButton2.Location = new Point(690, 8);
		simpleButton2.Name = q.bw(-1959560122);
		simpleButton2.Size = new Size(91, 23);
		simpleButton2.TabIndex = 3;
		simpleButton2.Text = q.bw(-1959560107);
		gridControl1.Dock = DockStyle.Fill;
		gridControl1.Location = new Point(0, 47);
		gridControl1.MainView = bandedGridView1;
		gridControl1.Name = q.bw(-1959562296);
		gridControl1.RepositoryItems.AddRange(new RepositoryItem[3]
		{
			repositoryItemDateEdit1,
			repositoryItemCalcEdit1,
			repositoryItemLookUpEdit22
		});
		gridControl1.Size = new Size(789, 380);
		gridControl1.TabIndex = 35;
		gridControl1.ViewCollection.AddRange(new BaseView[2] { bandedGridView1, gridView1 });
		bandedGridView1.Appearance.EvenRow.BackColor = Color.AliceBlue;
		bandedGridView1.Appearance.EvenRow.Options.UseBackColor = true;
		bandedGridView1.Bands.AddRange(new GridBand[3] { gridBand1, gridBand2, gridBand3 });
		bandedGridView1.ColumnPanelRowHeight = 35;
		bandedGridView1.Columns.AddRange(new BandedGridColumn[15]
		{
			bandedGridColumn1, bandedGridColumn2, bandedGridColumn3, bandedGridColumnPrice, bandedGridColumn10, bandedGridColumn11, bandedGridColumn12, bandedGridColumn13, bandedGridColumn14, bandedGridColumn4,
			bandedGridColumn5, bandedGridColumn6, bandedGridColumn7, bandedGridColumn8, bandedGridColumn9
		});
		bandedGridView1.GridControl = gridControl1;
		bandedGridView1.Name = q.bw(-1959562275);
		bandedGridView1.OptionsView.ColumnAutoWidth = false;
		bandedGridView1.OptionsView.ShowAutoFilterRow = true;
		bandedGridView1.OptionsView.ShowFooter = true;
		bandedGridView1.OptionsView.ShowGroupPanel = false;
		bandedGridView1.RowStyle += gridView1_RowStyle;
		bandedGridView1.CellValueChanged += gridView1_CellValueChanged;
		gridBand1.Columns.Add(bandedGridColumn1);
		gridBand1.Columns.Add(bandedGridColumn2);
		gridBand1.Columns.Add(bandedGridColumn3);
		gridBand1.Columns.Add(bandedGridColumnPrice);
		gridBand1.Name = q.bw(-1959572205);
		gridBand1.VisibleIndex = 0;
		gridBand1.Width = 450;
		bandedGridColumn1.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn1.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn1.Caption = q.bw(-1959572125);
		bandedGridColumn1.FieldName = q.bw(-1959572152);
		bandedGridColumn1.Name = q.bw(-1959572129);
		bandedGridColumn1.OptionsColumn.AllowEdit = false;
		bandedGridColumn1.OptionsColumn.AllowMove = false;
		bandedGridColumn1.Visible = true;
		bandedGridColumn1.Width = 100;
		bandedGridColumn2.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn2.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn2.Caption = q.bw(-1959572055);
		bandedGridColumn2.FieldName = q.bw(-1959563820);
		bandedGridColumn2.Name = q.bw(-1959563209);
		bandedGridColumn2.OptionsColumn.AllowEdit = false;
		bandedGridColumn2.OptionsColumn.AllowMove = false;
		bandedGridColumn2.Summary.AddRange(new GridSummaryItem[1]
		{
			new GridColumnSummaryItem(SummaryItemType.Count, q.bw(-1959563820), q.bw(-1959563263))
		});
		bandedGridColumn2.Visible = true;
		bandedGridColumn2.Width = 100;
		bandedGridColumn3.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn3.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn3.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn3.Caption = q.bw(-1959572084);
		bandedGridColumn3.FieldName = q.bw(-1959564084);
		bandedGridColumn3.Name = q.bw(-1959563151);
		bandedGridColumn3.OptionsColumn.AllowEdit = false;
		bandedGridColumn3.OptionsColumn.AllowMove = false;
		bandedGridColumn3.Visible = true;
		bandedGridColumn3.Width = 150;
		bandedGridColumnPrice.AppearanceCell.BackColor = Color.FromArgb(192, 255, 255);
		bandedGridColumnPrice.AppearanceCell.Options.UseBackColor = true;
		bandedGridColumnPrice.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumnPrice.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumnPrice.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumnPrice.Caption = q.bw(-1959572095);
		bandedGridColumnPrice.ColumnEdit = repositoryItemCalcEdit1;
		bandedGridColumnPrice.DisplayFormat.FormatString = q.bw(-1959571990);
		bandedGridColumnPrice.DisplayFormat.FormatType = FormatType.Numeric;
		bandedGridColumnPrice.FieldName = q.bw(-1959564743);
		bandedGridColumnPrice.Name = q.bw(-1959571976);
		bandedGridColumnPrice.OptionsColumn.AllowMove = false;
		bandedGridColumnPrice.Visible = true;
		bandedGridColumnPrice.Width = 100;
		repositoryItemCalcEdit1.AutoHeight = false;
		repositoryItemCalcEdit1.DisplayFormat.FormatString = q.bw(-1959571990);
		repositoryItemCalcEdit1.DisplayFormat.FormatType = FormatType.Numeric;
		repositoryItemCalcEdit1.EditFormat.FormatString = q.bw(-1959572022);
		repositoryItemCalcEdit1.EditFormat.FormatType = FormatType.Numeric;
		repositoryItemCalcEdit1.Mask.EditMask = q.bw(-1959572022);
		repositoryItemCalcEdit1.Name = q.bw(-1959572013);
		repositoryItemCalcEdit1.ShowDropDown = ShowDropDown.Never;
		gridBand2.AppearanceHeader.Options.UseTextOptions = true;
		gridBand2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		gridBand2.Caption = q.bw(-1959572943);
		gridBand2.Columns.Add(bandedGridColumn10);
		gridBand2.Columns.Add(bandedGridColumn11);
		gridBand2.Columns.Add(bandedGridColumn12);
		gridBand2.Columns.Add(bandedGridColumn13);
		gridBand2.Columns.Add(bandedGridColumn14);
		gridBand2.Columns.Add(bandedGridColumn4);
		gridBand2.Columns.Add(bandedGridColumn5);
		gridBand2.Columns.Add(bandedGridColumn6);
		gridBand2.Columns.Add(bandedGridColumn7);
		gridBand2.Columns.Add(bandedGridColumn8);
		gridBand2.Name = q.bw(-1959572888);
		gridBand2.VisibleIndex = 1;
		gridBand2.Width = 1000;
		bandedGridColumn10.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn10.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn10.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn10.Caption = q.bw(-1959572865);
		bandedGridColumn10.FieldName = q.bw(-1959572865);
		bandedGridColumn10.Name = q.bw(-1959572920);
		bandedGridColumn10.OptionsColumn.AllowEdit = false;
		bandedGridColumn10.OptionsColumn.AllowMove = false;
		bandedGridColumn10.Visible = true;
		bandedGridColumn10.Width = 100;
		bandedGridColumn11.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn11.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn11.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn11.Caption = q.bw(-1959572901);
		bandedGridColumn11.FieldName = q.bw(-1959572901);
		bandedGridColumn11.Name = q.bw(-1959572828);
		bandedGridColumn11.OptionsColumn.AllowEdit = false;
		bandedGridColumn11.OptionsColumn.AllowMove = false;
		bandedGridColumn11.Visible = true;
		bandedGridColumn11.Width = 100;
		bandedGridColumn12.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn12.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn12.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn12.Caption = q.bw(-1959572809);
		bandedGridColumn12.FieldName = q.bw(-1959572809);
		bandedGridColumn12.Name = q.bw(-1959572864);
		bandedGridColumn12.OptionsColumn.AllowEdit = false;
		bandedGridColumn12.OptionsColumn.AllowMove = false;
		bandedGridColumn12.Visible = true;
		bandedGridColumn12.Width = 100;
		bandedGridColumn13.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn13.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn13.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn13.Caption = q.bw(-1959572845);
		bandedGridColumn13.FieldName = q.bw(-1959572845);
		bandedGridColumn13.Name = q.bw(-1959572740);
		bandedGridColumn13.OptionsColumn.AllowEdit = false;
		bandedGridColumn13.OptionsColumn.AllowMove = false;
		bandedGridColumn13.Visible = true;
		bandedGridColumn13.Width = 100;
		bandedGridColumn14.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn14.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn14.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn14.Caption = q.bw(-1959572785);
		bandedGridColumn14.FieldName = q.bw(-1959572785);
		bandedGridColumn14.Name = q.bw(-1959572776);
		bandedGridColumn14.OptionsColumn.AllowEdit = false;
		bandedGridColumn14.OptionsColumn.AllowMove = false;
		bandedGridColumn14.Visible = true;
		bandedGridColumn14.Width = 100;
		bandedGridColumn4.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn4.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn4.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn4.Caption = q.bw(-1959572693);
		bandedGridColumn4.FieldName = q.bw(-1959572693);
		bandedGridColumn4.Name = q.bw(-1959572684);
		bandedGridColumn4.OptionsColumn.AllowEdit = false;
		bandedGridColumn4.OptionsColumn.AllowMove = false;
		bandedGridColumn4.Visible = true;
		bandedGridColumn4.Width = 100;
		bandedGridColumn5.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn5.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn5.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn5.Caption = q.bw(-1959572729);
		bandedGridColumn5.FieldName = q.bw(-1959572729);
		bandedGridColumn5.Name = q.bw(-1959572720);
		bandedGridColumn5.OptionsColumn.AllowEdit = false;
		bandedGridColumn5.OptionsColumn.AllowMove = false;
		bandedGridColumn5.Visible = true;
		bandedGridColumn5.Width = 100;
		bandedGridColumn6.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn6.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn6.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn6.Caption = q.bw(-1959572638);
		bandedGridColumn6.FieldName = q.bw(-1959572638);
		bandedGridColumn6.Name = q.bw(-1959572621);
		bandedGridColumn6.OptionsColumn.AllowEdit = false;
		bandedGridColumn6.OptionsColumn.AllowMove = false;
		bandedGridColumn6.Visible = true;
		bandedGridColumn6.Width = 100;
		bandedGridColumn7.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn7.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn7.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn7.Caption = q.bw(-1959572643);
		bandedGridColumn7.FieldName = q.bw(-1959572643);
		bandedGridColumn7.Name = q.bw(-1959572562);
		bandedGridColumn7.OptionsColumn.AllowEdit = false;
		bandedGridColumn7.OptionsColumn.AllowMove = false;
		bandedGridColumn7.Visible = true;
		bandedGridColumn7.Width = 100;
		bandedGridColumn8.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn8.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn8.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn8.Caption = q.bw(-1959572552);
		bandedGridColumn8.FieldName = q.bw(-1959572552);
		bandedGridColumn8.Name = q.bw(-1959572598);
		bandedGridColumn8.OptionsColumn.AllowEdit = false;
		bandedGridColumn8.OptionsColumn.AllowMove = false;
		bandedGridColumn8.Visible = true;
		bandedGridColumn8.Width = 100;
		gridBand3.Columns.Add(bandedGridColumn9);
		gridBand3.Name = q.bw(-1959572588);
		gridBand3.VisibleIndex = 2;
		gridBand3.Width = 150;
		bandedGridColumn9.AppearanceHeader.Options.UseTextOptions = true;
		bandedGridColumn9.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
		bandedGridColumn9.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
		bandedGridColumn9.Caption = q.bw(-1959572508);
		bandedGridColumn9.FieldName = q.bw(-1959572393);
		bandedGridColumn9.Name = q.bw(-1959572537);
		bandedGridColumn9.OptionsColumn.AllowEdit = false;
		bandedGridColumn9.OptionsColumn.AllowMove = false;
		bandedGridColumn9.Visible = true;
		bandedGridColumn9.Width = 150;
		repositoryItemDateEdit1.AutoHeight = false;
		repositoryItemDateEdit1.Buttons.AddRange(new EditorButton[1]
		{
			new EditorButton(ButtonPredefines.Combo)
		});
		repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new EditorButton[1]
		{
			new EditorButton()
		});
		repositoryItemDateEdit1.DisplayFormat.FormatString = q.bw(-1959572527);
		repositoryItemDateEdit1.DisplayFormat.FormatType = FormatType.DateTime;
		repositoryItemDateEdit1.EditFormat.FormatString = q.bw(-1959572527);
		repositoryItemDateEdit1.EditFormat.FormatType = FormatType.DateTime;
		repositoryItemDateEdit1.Mask.EditMask = q.bw(-1959572527);
		repositoryItemDateEdit1.Name = q.bw(-1959573448);
		repositoryItemDateEdit1.ShowDropDown = ShowDropDown.DoubleClick;
		repositoryItemLookUpEdit22.AutoHeight = false;
		repositoryItemLookUpEdit22.Buttons.AddRange(new EditorButton[1]
		{
			new EditorButton(ButtonPredefines.Combo)
		});
		repositoryItemLookUpEdit22.Columns.AddRange(new LookUpColumnInfo[1]
		{
			new LookUpColumnInfo(q.bw(-1959564084), q.bw(-1959573474))
		});
		repositoryItemLookUpEdit22.DisplayMember = q.bw(-1959564084);
		repositoryItemLookUpEdit22.Name = q.bw(-1959573397);
		repositoryItemLookUpEdit22.NullText = string.Empty;
		repositoryItemLookUpEdit22.ShowDropDown = ShowDropDown.DoubleClick;
		repositoryItemLookUpEdit22.ValueMember = q.bw(-1959562569);
		gridView1.GridControl = gridControl1;
		gridView1.Name = q.bw(-1959563197);
		panel1.Controls.Add(checkEdit61);
		panel1.Controls.Add(labelControl2);
		panel1.Controls.Add(lookUpEdit112);
		panel1.Dock = DockStyle.Top;
		panel1.Location = new Point(0, 0);
		panel1.Name = q.bw(-1959573386);
		panel1.Size = new Size(789, 47);
		panel1.TabIndex = 36;
		checkEdit61.Location = new Point(322, 14);
		checkEdit61.Name = q.bw(-1959560424);
		checkEdit61.Properties.Caption = q.bw(-1959560346);
		checkEdit61.Size = new Size(122, 19);
		checkEdit61.TabIndex = 76;
		checkEdit61.ToolTip = q.bw(-1959560353);
		labelControl2.Location = new Point(30, 17);
		labelControl2.Name = q.bw(-1959573429);
		labelControl2.Size = new Size(82, 13);
		labelControl2.TabIndex = 75;
		labelControl2.Text = q.bw(-1959573424);
		lookUpEdit112.Location = new Point(118, 14);
		lookUpEdit112.Name = q.bw(-1959573363);
		lookUpEdit112.Properties.Buttons.AddRange(new EditorButton[1]
		{
			new EditorButton(ButtonPredefines.Combo)
		});
		lookUpEdit112.Properties.Columns.AddRange(new LookUpColumnInfo[1]
		{
			new LookUpColumnInfo(q.bw(-1959564084), 150, q.bw(-1959562286))
		});
		lookUpEdit112.Properties.DisplayMember = q.bw(-1959564084);
		lookUpEdit112.Properties.NullText = string.Empty;
		lookUpEdit112.Properties.PopupWidth = 300;
		lookUpEdit112.Properties.ValueMember = q.bw(-1959562569);
		lookUpEdit112.Size = new Size(198, 20);
		lookUpEdit112.TabIndex = 74;
		lookUpEdit112.EditValueChanged += lookUpEdit112_EditValueChanged;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		CancelButton = simpleButton2;
		base.ClientSize = new Size(789, 467);
		base.Controls.Add(gridControl1);
		base.Controls.Add(panel1);
		base.Controls.Add(panelControl1);
		base.Name = q.bw(-1959573352);
		base.ShowIcon = false;
		Text = q.bw(-1959573273);
		FormClosed += FPriceChangeMany_FormClosed;
		Load += FPriceChangeMany_Load;
		Shown += FPriceChangeMany_Shown;
		((ISupportInitialize)panelControl1).EndInit();
		panelControl1.ResumeLayout(false);
		((ISupportInitialize)gridControl1).EndInit();
		((ISupportInitialize)bandedGridView1).EndInit();
		((ISupportInitialize)repositoryItemCalcEdit1).EndInit();
		((ISupportInitialize)repositoryItemDateEdit1.CalendarTimeProperties).EndInit();
		((ISupportInitialize)repositoryItemDateEdit1).EndInit();
		((ISupportInitialize)repositoryItemLookUpEdit22).EndInit();
		((ISupportInitialize)gridView1).EndInit();
		panel1.ResumeLayout(false);
		panel1.PerformLayout();
		((ISupportInitialize)checkEdit61.Properties).EndInit();
		((ISupportInitialize)lookUpEdit112.Properties).EndInit();
		ResumeLayout(false);
	}

	private void LoadProducts()
	{
		// The warehouse id parameter is added just before the fill that uses it.
		DBRes.AddParam(new SqlParameter(q.bw(-1959572460), SqlDbType.Int)).Value = lookUpEdit112.EditValue;
		DBRes.Fill(dataSet, q.bw(-1959573292), productsTableName);
	}
}
