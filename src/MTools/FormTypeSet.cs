/*
 * Edits a list of model, user name and password entries in a grid. The constructor keeps the
 * caller's list, the Shown handler writes one grid row per entry, and the save button reads every
 * row back into retTypes, skipping any row with an empty or unreadable cell, then reports the
 * count and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MTools.configure;
using MTools.ClassDataGridView;

namespace MTools {
	public partial class FormTypeSet : Form {
		List<Conf.ConfType> inTypes = new List<Conf.ConfType>();
		/// <summary>
		/// Rebuilt from the grid on every save; it stays empty if the form closes without saving.
		/// </summary>
		public List<Conf.ConfType> retTypes = new List<Conf.ConfType>();

		public FormTypeSet(List<Conf.ConfType> mTypes) {
			this.inTypes = mTypes;
			InitializeComponent();
			this.Icon = global::MTools.Properties.Resources.X_48;
		}

		private void btn_SaveType_Click( object sender, EventArgs e ) {
			this.retTypes.Clear();
			string getModel;
			string getUser;
			string getPswd;
			int retIndex = 0;
			for(int i = 0; i < this.dataGV_TypeSet.RowCount; i++) {
				// A cell that cannot be read or turned into text makes the whole row count as
				// empty, so the row is skipped below rather than stopping the save.
				try {
					getModel = ClsDGV.getCellValue(dataGV_TypeSet.Rows[i], "col_model").ToString();
					getUser = ClsDGV.getCellValue(dataGV_TypeSet.Rows[i], "col_username").ToString();
					getPswd = ClsDGV.getCellValue(dataGV_TypeSet.Rows[i], "col_password").ToString();
				}catch(Exception ex) {
					getModel = "";
					getUser = "";
					getPswd = "";
					Console.WriteLine(ex.Message);
				}

				if (getModel == "" || getUser == "" || getPswd == "") continue;
				Conf.ConfType retType = new Conf.ConfType();
				retType.type = getModel;
				retType.user = getUser;
				retType.pswd = getPswd;
				this.retTypes.Add(retType);
				retIndex++;
			}
			this.lab_TypeSet_sts.Text = "保存完毕，数量：" + retIndex.ToString();
			MessageBox.Show("保存完毕，数量：" + retIndex.ToString());
			this.Close();
		}

		private void FormTypeSet_Shown( object sender, EventArgs e ) {
			for(int i = 0; i < this.inTypes.Count; i++) {
				dataGV_TypeSet.Rows.Add();
				ClsDGV.setCellValue(this, dataGV_TypeSet.Rows[i], "col_model", this.inTypes[i].type);
				ClsDGV.setCellValue(this, dataGV_TypeSet.Rows[i], "col_username", this.inTypes[i].user);
				ClsDGV.setCellValue(this, dataGV_TypeSet.Rows[i], "col_password", this.inTypes[i].pswd);
			}
			
		}
	}
}
