/*
 * Captures one household interview on a single page and writes it to the database through the
 * DataFenberaDataContext tables. Three repeating grids (trees, fields, crops) keep their rows in
 * DataTables held in ViewState. On each Add or Delete postback the code first copies the posted
 * control values into the table, then changes the table, rebinds the grid and refills the new row
 * controls from it. Between postbacks, that table is the record of what the user typed. Each
 * dropdown is bound from a lookup table using the Name or Title for both text and value, so the
 * stored values are those display strings. On save, the page checks the access level, duplicate
 * household and ID numbers and the input format, then inserts the household, the claimer, the tree
 * rows and field rows with their crops (unless chkTrees or chkFields is checked) and the further
 * info, and redirects to a confirmation page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;


namespace telraria
{
    public partial class AgriCapture : System.Web.UI.Page
    {
        /// <summary>
        /// treenumber, Cultiv, ProjectTask and TreeProjectTask are scratch values that
        /// cmdsave_Click overwrites for each tree or field row before passing them to SaveTree or
        /// SaveField; ASP.NET builds a new page object for every request, so they do not carry over
        /// between postbacks.
        /// </summary>
        private int treenumber;
        private bool Cultiv;
        private string ProjectTask = "";
        private string TreeProjectTask = "";

        #region Page_Init

        /// <summary>
        /// Runs on every request, including postbacks, before view state and posted values are
        /// applied, so the village and interviewer lists already hold their items when the posted
        /// selection is matched against them.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            /* redirect the user to the login page if he/she isnt authenticated*/
            if (!User.Identity.IsAuthenticated)
            {
                // Redirect ends the response by default, so the dropdown binding below runs only
                // for signed-in users.
                Response.Redirect("~/Default.aspx");
            }


            // The interviewer and village values that cmdsave_Click later stores are the Name
            // strings bound here, not database keys.
            SetDropDown(DropDownInterviewer, GetInterviewerForDropDown());
            SetDropDown(DropDownVillage, GetVillagesForDropDown());
            // Sets the initial focus on the household table when the page is rendered.
            TblHouseHold.Focus();
        }

        #endregion

        #region Page_Load

        /// <summary>
        /// Page_Init has already bound the household dropdowns by the time this runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The grids get their single starting row only on the first visit; on postbacks their
            // rows come from the ViewState tables through the Add and Delete handlers.
            if (!Page.IsPostBack)
            {
                // Each of the three calls builds its own table, binds its grid and sets the form's
                // DefaultFocus, so the crop grid's Add button, set last, is the one that keeps the
                // focus.
                TreeFirstGridViewRow();
                FieldFirstGridViewRow();
                CropFirstGridViewRow();
            }
        }

        #endregion

        #region Method to populate dropdowns with source from a database table

        /// <summary>
        /// Binds a lookup query to a dropdown, reading the Text and Value properties of the
        /// anonymous objects that the Get...ForDropDown methods project. AppendDataBoundItems keeps
        /// any items already in the list, such as ones declared in markup, and adds the bound items
        /// after them; the list is not cleared first.
        /// </summary>
        private void SetDropDown(DropDownList ddl, IQueryable source)
        {
            ddl.AppendDataBoundItems = true;
            ddl.DataSource = source;
            ddl.DataTextField = "Text";
            ddl.DataValueField = "Value";
            // The query is deferred and runs against the database here, when the dropdown
            // enumerates it.
            ddl.DataBind();
        }

        #endregion

        #region Method for returning Projects for populating dropdowns

        /// <summary>
        /// Project names serve as both text and value, sorted by name. The query runs only when the
        /// dropdown binds, after this method returns, so the data context has to stay open until
        /// then.
        /// </summary>
        private IQueryable GetProjectsForDropDown()
        {
            var db = new DataFenberaDataContext();
            return db.PROJECTs.Select(p => new { Text = p.Name, Value = p.Name }).OrderBy(x => x.Text);
        }

        #endregion

        #region Method for returning Interviewers for populating dropdowns

        /// <summary>
        /// Interviewer names, sorted, used as both text and value; bound once per request in
        /// Page_Init.
        /// </summary>
        private IQueryable GetInterviewerForDropDown()
        {
            var db = new DataFenberaDataContext();
            return db.INTERVIEWERs.Select(i => new { Text = i.Name, Value = i.Name }).OrderBy(x => x.Text);
        }

        #endregion

        #region Method for returning Villages for populating dropdowns

        /// <summary>
        /// Village names, sorted, used as both text and value; SaveHousehold stores the selected
        /// name.
        /// </summary>
        private IQueryable GetVillagesForDropDown()
        {
            var db = new DataFenberaDataContext();
            return db.VILLAGEs.Select(v => new { Text = v.Name, Value = v.Name }).OrderBy(x => x.Text);
        }

        #endregion

        #region Method for returning Trees for populating dropdowns

        /// <summary>
        /// Tree names, sorted; bound into the DropDownTree list of every tree grid row.
        /// </summary>
        private IQueryable GetTreesForDropDown()
        {
            var db = new DataFenberaDataContext();
            return db.TREEs.Select(t => new { Text = t.Name, Value = t.Name }).OrderBy(x => x.Text);
        }

        #endregion

        #region Gridview Start Tree
        /// <summary>
        /// Builds the tree table with one empty row numbered 1, stores it in ViewState under
        /// TreeTable and binds TreeDetails. Column names match the control IDs in each grid row,
        /// and the column order matches the ItemArray indexes 1 to 5 that cmdsave_Click reads, so
        /// both must change together.
        /// </summary>
        public void TreeFirstGridViewRow()
        {
            DataTable dt = new DataTable();
            DataRow dr = null;

            dt.Columns.Add(new DataColumn("Row_Number", typeof(string)));
            dt.Columns.Add(new DataColumn("DropDownTree", typeof(string)));
            dt.Columns.Add(new DataColumn("txtProductive", typeof(string)));
            dt.Columns.Add(new DataColumn("txtGpsNorth", typeof(string)));
            dt.Columns.Add(new DataColumn("txtGpsEast", typeof(string)));
            dt.Columns.Add(new DataColumn("DropProjectTree", typeof(string)));
            dr = dt.NewRow();
            // Row_Number is a string column, so the int 1 is stored as the text "1".
            dr["Row_Number"] = 1;
            dr["DropDownTree"] = string.Empty;
            dr["txtProductive"] = string.Empty;
            dr["txtGpsNorth"] = string.Empty;
            dr["txtGpsEast"] = string.Empty;
            dr["DropProjectTree"] = string.Empty;
            dt.Rows.Add(dr);

            //store the DataTable in ViewState
            ViewState["TreeTable"] = dt;

            // Binding creates one grid row per table row; SetPreviousTreeData then fills that row
            // with lookup items and the stored values.
            TreeDetails.DataSource = dt;
            TreeDetails.DataBind();
            SetPreviousTreeData();
            // FooterRow.Cells[6] must exist, so the tree grid needs at least seven columns for the
            // Add button lookup to work.
            Button ButtonAdd = (Button)TreeDetails.FooterRow.Cells[6].FindControl("ButtonAdd");
            // DefaultFocus takes the client-side ID, so the browser focuses the Add button when
            // the page loads.
            this.Page.Form.DefaultFocus = ButtonAdd.ClientID;
        }


        /// <summary>
        /// Copies what the user typed into each existing grid row back into TreeTable, appends one
        /// empty row and rebinds. Example: with 2 rows the loop runs for i = 1 and 2, writes grid
        /// rows 0 and 1 into table rows 0 and 1, and ends holding the row made at i = 2 with
        /// Row_Number 3; only that last new row is added, so the table ends with 3 rows.
        /// </summary>
        private void AddNewTreeRow()
        {
            int rowIndex = 0;

            if (ViewState["TreeTable"] != null)
            {
                // This is the same table object that ViewState holds, so the edits below change
                // the stored table directly.
                DataTable dtCurrentTable = (DataTable)ViewState["TreeTable"];
                DataRow drCurrentRow = null;
                if (dtCurrentTable.Rows.Count > 0)
                {
                    // i starts at 1 so that i + 1 numbers the next row and i - 1 indexes the
                    // current one; rowIndex walks the same grid row as i - 1.
                    for (int i = 1; i <= dtCurrentTable.Rows.Count; i++)
                    {
                        //extract the DropDownList Selected Items 
                        DropDownList ddl1 = (DropDownList)TreeDetails.Rows[rowIndex].Cells[1].FindControl("DropDownTree");
                        TextBox txt1 = (TextBox)TreeDetails.Rows[rowIndex].Cells[2].FindControl("txtProductive");
                        TextBox txt2 = (TextBox)TreeDetails.Rows[rowIndex].Cells[3].FindControl("txtGpsNorth");
                        TextBox txt3 = (TextBox)TreeDetails.Rows[rowIndex].Cells[4].FindControl("txtGpsEast");
                        DropDownList ddl2 = (DropDownList)TreeDetails.Rows[rowIndex].Cells[5].FindControl("DropProjectTree");
                        //bind DropDownList from database, after extracting selected value
                        SetDropDown(ddl1, GetTreesForDropDown());
                        SetDropDown(ddl2, GetProjectsForDropDown());

                        drCurrentRow = dtCurrentTable.NewRow();
                        drCurrentRow["Row_Number"] = i + 1;

                        dtCurrentTable.Rows[i - 1]["DropDownTree"] = ddl1.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["txtProductive"] = txt1.Text;
                        dtCurrentTable.Rows[i - 1]["txtGpsNorth"] = txt2.Text;
                        dtCurrentTable.Rows[i - 1]["txtGpsEast"] = txt3.Text;
                        dtCurrentTable.Rows[i - 1]["DropProjectTree"] = ddl2.SelectedValue;
                        rowIndex++;
                    }
                    // The row is added only after the loop, so Rows.Count in the loop condition
                    // stays fixed while the existing rows are copied.
                    dtCurrentTable.Rows.Add(drCurrentRow);
                    ViewState["TreeTable"] = dtCurrentTable;

                    // Rebinding replaces the grid rows with fresh controls, one per table row, so
                    // their values have to be restored by SetPreviousTreeData below.
                    TreeDetails.DataSource = dtCurrentTable;
                    TreeDetails.DataBind();
                }
            }
            else
            {
                // Without TreeTable the grid is left unchanged, a plain message is written into
                // the response, and SetPreviousTreeData below finds no table and does nothing.
                Response.Write("ViewState is null");
            }

            //Set the ViewState DataTable data into Previous Grid
            SetPreviousTreeData();
        }



        /// <summary>
        /// Refills every grid row from TreeTable: binds the tree and project lists, writes the row
        /// number into the first cell, and selects or types the stored values. TreeDetails must
        /// have at least as many rows as the table, so this runs right after a DataBind from that
        /// same table.
        /// </summary>
        private void SetPreviousTreeData()
        {
            int rowIndex = 0;
            if (ViewState["TreeTable"] != null)
            {
                DataTable dt = (DataTable)ViewState["TreeTable"];
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        //extact the DropDownList Selected values  
                        DropDownList ddl1 = (DropDownList)TreeDetails.Rows[rowIndex].Cells[1].FindControl("DropDownTree");
                        TextBox txt1 = (TextBox)TreeDetails.Rows[rowIndex].Cells[2].FindControl("txtProductive");
                        TextBox txt2 = (TextBox)TreeDetails.Rows[rowIndex].Cells[3].FindControl("txtGpsNorth");
                        TextBox txt3 = (TextBox)TreeDetails.Rows[rowIndex].Cells[4].FindControl("txtGpsEast");
                        DropDownList ddl2 = (DropDownList)TreeDetails.Rows[rowIndex].Cells[5].FindControl("DropProjectTree");
                        //bind DropDownList from database, after extracting selected values
                        SetDropDown(ddl1, GetTreesForDropDown());
                        SetDropDown(ddl2, GetProjectsForDropDown());


                        // Cells[0] shows the 1-based position, so the numbers close up after a
                        // delete: removing the middle one of 3 rows leaves rows shown as 1 and 2.
                        TreeDetails.Rows[i].Cells[0].Text = Convert.ToString(i + 1);

                        //fill the DropDownList with Data from previous stored datatable
                        ddl1.SelectedValue = dt.Rows[i]["DropDownTree"].ToString();
                        txt1.Text = dt.Rows[i]["txtProductive"].ToString();
                        txt2.Text = dt.Rows[i]["txtGpsNorth"].ToString();
                        txt3.Text = dt.Rows[i]["txtGpsEast"].ToString();
                        // The project list was bound just above, so the stored project name can be
                        // matched against its items.
                        ddl2.SelectedValue = dt.Rows[i]["DropProjectTree"].ToString();
                        rowIndex++;
                    }
                }
            }
        }


        /// <summary>
        /// The Add button posts back with the current entries, which AddNewTreeRow keeps in
        /// TreeTable before showing the extra row.
        /// </summary>
        protected void ButtonAdd_Click(object sender, EventArgs e)
        {
            AddNewTreeRow();
        }

        /// <summary>
        /// Saves the posted entries into TreeTable first, so that deleting one row keeps the edits
        /// made in the others, then removes the table row at the clicked index and rebinds.
        /// </summary>
        protected void TreeDetails_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            SetTreeRowData();

            if (ViewState["TreeTable"] != null)
            {
                DataTable dt = (DataTable)ViewState["TreeTable"];
                // e.RowIndex is the grid row index, and it matches the table row index because the
                // grid is bound one-to-one from this table.
                int rowID = e.RowIndex;
                // With only one row left the delete is ignored: nothing is removed and the grid is
                // not rebound, so this handler never empties the grid.
                if (dt.Rows.Count > 1)
                {
                    dt.Rows.Remove(dt.Rows[rowID]);
                    dt.NewRow();
                    ViewState["TreeTable"] = dt;

                    TreeDetails.DataSource = dt;
                    TreeDetails.DataBind();

                    // SetPreviousTreeData below writes the row number for every row again,
                    // including the last, so these values are replaced.
                    for (int i = 0; i < TreeDetails.Rows.Count - 1; i++)
                    {
                        TreeDetails.Rows[i].Cells[0].Text = Convert.ToString(i + 1);
                    }

                    SetPreviousTreeData();
                }
            }
        }

        /// <summary>
        /// Does the same copy of grid values into TreeTable as AddNewTreeRow, but adds no row and
        /// does not rebind; callers use it to capture the latest entries before deleting a row or
        /// saving.
        /// </summary>
        private void SetTreeRowData()
        {
            int rowIndex = 0;
            if (ViewState["TreeTable"] != null)
            {
                DataTable dtCurrentTable = (DataTable)ViewState["TreeTable"];
                DataRow drCurrentRow = null;
                if (dtCurrentTable.Rows.Count > 0)
                {
                    for (int i = 1; i <= dtCurrentTable.Rows.Count; i++)
                    {
                        //extract the DropDownList Selected Items 
                        DropDownList ddl1 = (DropDownList)TreeDetails.Rows[rowIndex].Cells[1].FindControl("DropDownTree");
                        TextBox txt1 = (TextBox)TreeDetails.Rows[rowIndex].Cells[2].FindControl("txtProductive");
                        TextBox txt2 = (TextBox)TreeDetails.Rows[rowIndex].Cells[3].FindControl("txtGpsNorth");
                        TextBox txt3 = (TextBox)TreeDetails.Rows[rowIndex].Cells[4].FindControl("txtGpsEast");
                        DropDownList ddl2 = (DropDownList)TreeDetails.Rows[rowIndex].Cells[5].FindControl("DropProjectTree");
                        //bind DropDownList from database, after extracting selected value
                        SetDropDown(ddl1, GetTreesForDropDown());
                        SetDropDown(ddl2, GetProjectsForDropDown());

                        drCurrentRow = dtCurrentTable.NewRow();
                        drCurrentRow["Row_Number"] = i + 1;

                        dtCurrentTable.Rows[i - 1]["DropDownTree"] = ddl1.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["txtProductive"] = txt1.Text;
                        dtCurrentTable.Rows[i - 1]["txtGpsNorth"] = txt2.Text;
                        dtCurrentTable.Rows[i - 1]["txtGpsEast"] = txt3.Text;
                        dtCurrentTable.Rows[i - 1]["DropProjectTree"] = ddl2.SelectedValue;
                        rowIndex++;
                    }
                    // The stored table now matches what the user last typed in every tree row.
                    ViewState["TreeTable"] = dtCurrentTable;
                }
            }
            else
            {
                Response.Write("ViewState is null");
            }
        }

        /// <summary>
        /// Runs after the grid has its final rows for this response and emits one JavaScript array
        /// per column, such as grdDropDownTree_Drp, holding the client IDs of that column's control
        /// in row order, so index n of each array refers to grid row n.
        /// </summary>
        protected void TreeDetails_PreRender(object sender, EventArgs e)
        {
            ClientScriptManager ClientScriptMgr = this.Page.ClientScript;
            foreach (GridViewRow gvr in TreeDetails.Rows)
            {
                //DropDownList Initialization
                DropDownList ddl1 = (DropDownList)gvr.FindControl("DropDownTree");
                TextBox txt1 = (TextBox)gvr.FindControl("txtProductive");
                TextBox txt2 = (TextBox)gvr.FindControl("txtGpsNorth");
                TextBox txt3 = (TextBox)gvr.FindControl("txtGpsEast");
                DropDownList ddl2 = (DropDownList)gvr.FindControl("DropProjectTree");
                //Register array declaration
                ClientScriptMgr.RegisterArrayDeclaration("grdDropDownTree_Drp", "'" + ddl1.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdProductive_Txt", "'" + txt1.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdTGpsNorth_Txt", "'" + txt2.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdTGpsEast_Txt", "'" + txt3.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdDropProjectTree_Drp", "'" + ddl2.ClientID + "'");
            }
        }
        #endregion

        #region Method for returning Field ownership for populating dropdowns
        /// <summary>
        /// Field ownership titles, sorted, used as both text and value for the DropOwnership list
        /// of each field row.
        /// </summary>
        private IQueryable GetOwnershipsForDropDown()
        {
            var db = new DataFenberaDataContext();
            return db.FIELDSOWNERSHIPs.Select(o => new { Text = o.Title, Value = o.Title }).OrderBy(x => x.Text);
        }
        #endregion

        #region Field Start Gridview

        /// <summary>
        /// Same pattern as the tree grid, kept in ViewState under FieldTable, with seven columns
        /// whose order matches the ItemArray indexes 1 to 6 that cmdsave_Click reads.
        /// </summary>
        public void FieldFirstGridViewRow()
        {
            DataTable dt = new DataTable();
            DataRow dr = null;

            dt.Columns.Add(new DataColumn("RowNumber", typeof(string)));
            dt.Columns.Add(new DataColumn("DropOwnership", typeof(string)));
            dt.Columns.Add(new DataColumn("txtDimension", typeof(string)));
            dt.Columns.Add(new DataColumn("CheckLast12", typeof(string)));
            dt.Columns.Add(new DataColumn("txtFGpsN", typeof(string)));
            dt.Columns.Add(new DataColumn("txtFGpsE", typeof(string)));
            dt.Columns.Add(new DataColumn("DropProject", typeof(string)));
            dr = dt.NewRow();
            dr["RowNumber"] = 1;
            dr["DropOwnership"] = string.Empty;
            dr["txtDimension"] = string.Empty;
            dr["CheckLast12"] = string.Empty;
            dr["txtFGpsN"] = string.Empty;
            dr["txtFGpsE"] = string.Empty;
            dr["DropProject"] = string.Empty;
            dt.Rows.Add(dr);

            //store the DataTable in ViewState
            ViewState["FieldTable"] = dt;

            FieldDetails.DataSource = dt;
            FieldDetails.DataBind();
            SetPreviousFieldData();
            // The field grid's Add button is looked up in footer cell index 7, so that grid needs
            // at least eight columns.
            Button ButtonFieldAdd = (Button)FieldDetails.FooterRow.Cells[7].FindControl("ButtonFieldAdd");
            this.Page.Form.DefaultFocus = ButtonFieldAdd.ClientID;
        }


        /// <summary>
        /// Copies each field row's posted values into FieldTable, appends one empty row numbered
        /// one past the last, rebinds FieldDetails and restores the values; same steps and
        /// numbering as AddNewTreeRow.
        /// </summary>
        private void AddNewFieldRow()
        {
            int rowIndex = 0;

            if (ViewState["FieldTable"] != null)
            {
                DataTable dtCurrentTable = (DataTable)ViewState["FieldTable"];
                DataRow drCurrentRow = null;
                if (dtCurrentTable.Rows.Count > 0)
                {

                    for (int i = 1; i <= dtCurrentTable.Rows.Count; i++)
                    {
                        //extract the DropDownList Selected Items 
                        DropDownList ddl1 = (DropDownList)FieldDetails.Rows[rowIndex].Cells[1].FindControl("DropOwnership");
                        TextBox txt1 = (TextBox)FieldDetails.Rows[rowIndex].Cells[2].FindControl("txtDimension");
                        // CheckLast12 is a CheckBoxList; its SelectedValue is the value of the
                        // first checked item, or an empty string when none is checked, and
                        // cmdsave_Click treats only "1" as cultivated.
                        CheckBoxList chk1 = (CheckBoxList)FieldDetails.Rows[rowIndex].Cells[3].FindControl("CheckLast12");
                        TextBox txt2 = (TextBox)FieldDetails.Rows[rowIndex].Cells[4].FindControl("txtFGpsN");
                        TextBox txt3 = (TextBox)FieldDetails.Rows[rowIndex].Cells[5].FindControl("txtFGpsE");
                        DropDownList ddl2 = (DropDownList)FieldDetails.Rows[rowIndex].Cells[6].FindControl("DropProject");
                        //bind DropDownList from database, after extracting selected value
                        SetDropDown(ddl1, GetOwnershipsForDropDown());
                        SetDropDown(ddl2, GetProjectsForDropDown());

                        drCurrentRow = dtCurrentTable.NewRow();
                        drCurrentRow["RowNumber"] = i + 1;

                        dtCurrentTable.Rows[i - 1]["DropOwnership"] = ddl1.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["txtDimension"] = txt1.Text;
                        dtCurrentTable.Rows[i - 1]["CheckLast12"] = chk1.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["txtFGpsN"] = txt2.Text;
                        dtCurrentTable.Rows[i - 1]["txtFGpsE"] = txt3.Text;
                        dtCurrentTable.Rows[i - 1]["DropProject"] = ddl2.SelectedValue;
                        rowIndex++;
                    }
                    // Added after the loop so the row count used by the loop stays fixed while
                    // rows are copied.
                    dtCurrentTable.Rows.Add(drCurrentRow);
                    ViewState["FieldTable"] = dtCurrentTable;

                    FieldDetails.DataSource = dtCurrentTable;
                    FieldDetails.DataBind();
                }
            }
            else
            {
                Response.Write("ViewState is null");
            }

            //Set the ViewState DataTable data into Previous Grid
            SetPreviousFieldData();
        }



        /// <summary>
        /// Refills every field grid row from FieldTable after a rebind: binds the ownership and
        /// project lists, numbers the row and restores the dimension, the checkbox choice, both
        /// coordinates and the project.
        /// </summary>
        private void SetPreviousFieldData()
        {
            int rowIndex = 0;
            if (ViewState["FieldTable"] != null)
            {
                DataTable dt = (DataTable)ViewState["FieldTable"];
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        //extact the DropDownList Selected values  
                        DropDownList ddl1 = (DropDownList)FieldDetails.Rows[rowIndex].Cells[1].FindControl("DropOwnership");
                        TextBox txt1 = (TextBox)FieldDetails.Rows[rowIndex].Cells[2].FindControl("txtDimension");
                        CheckBoxList chk1 = (CheckBoxList)FieldDetails.Rows[rowIndex].Cells[3].FindControl("CheckLast12");
                        TextBox txt2 = (TextBox)FieldDetails.Rows[rowIndex].Cells[4].FindControl("txtFGpsN");
                        TextBox txt3 = (TextBox)FieldDetails.Rows[rowIndex].Cells[5].FindControl("txtFGpsE");
                        DropDownList ddl2 = (DropDownList)FieldDetails.Rows[rowIndex].Cells[6].FindControl("DropProject");
                        //bind DropDownList from database, after extracting selected values
                        SetDropDown(ddl1, GetOwnershipsForDropDown());
                        SetDropDown(ddl2, GetProjectsForDropDown());

                        FieldDetails.Rows[i].Cells[0].Text = Convert.ToString(i + 1);

                        //fill the DropDownList with Data from previous stored datatable
                        ddl1.SelectedValue = dt.Rows[i]["DropOwnership"].ToString();
                        txt1.Text = dt.Rows[i]["txtDimension"].ToString();
                        // Setting SelectedValue on the CheckBoxList checks the item whose value
                        // matches the stored text, so a stored "1" checks that box again.
                        chk1.SelectedValue = dt.Rows[i]["CheckLast12"].ToString();
                        txt2.Text = dt.Rows[i]["txtFGpsN"].ToString();
                        txt3.Text = dt.Rows[i]["txtFGpsE"].ToString();
                        ddl2.SelectedValue = dt.Rows[i]["DropProject"].ToString();

                        rowIndex++;
                    }
                }
            }
        }


        /// <summary>
        /// Footer button handler for the field grid; the current field entries are kept before the
        /// new row appears.
        /// </summary>
        protected void ButtonFieldAdd_Click(object sender, EventArgs e)
        {
            AddNewFieldRow();
        }

        /// <summary>
        /// Captures the posted field entries, then removes the clicked row only when more than one
        /// row exists, rebinds and restores the remaining rows from FieldTable.
        /// </summary>
        protected void FieldDetails_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            SetFieldRowData();

            if (ViewState["FieldTable"] != null)
            {
                DataTable dt = (DataTable)ViewState["FieldTable"];
                int rowID = e.RowIndex;
                if (dt.Rows.Count > 1)
                {
                    dt.Rows.Remove(dt.Rows[rowID]);
                    dt.NewRow();
                    ViewState["FieldTable"] = dt;

                    FieldDetails.DataSource = dt;
                    FieldDetails.DataBind();

                    // SetPreviousFieldData below numbers every row again, so these values are
                    // replaced.
                    for (int i = 0; i < FieldDetails.Rows.Count - 1; i++)
                    {
                        FieldDetails.Rows[i].Cells[0].Text = Convert.ToString(i + 1);
                    }

                    SetPreviousFieldData();
                }
            }
        }

        /// <summary>
        /// Copies every field row's posted values into FieldTable without adding a row or
        /// rebinding; used before a delete and before saving.
        /// </summary>
        private void SetFieldRowData()
        {
            int rowIndex = 0;
            if (ViewState["FieldTable"] != null)
            {
                DataTable dtCurrentTable = (DataTable)ViewState["FieldTable"];
                DataRow drCurrentRow = null;
                if (dtCurrentTable.Rows.Count > 0)
                {
                    for (int i = 1; i <= dtCurrentTable.Rows.Count; i++)
                    {
                        //extract the DropDownList Selected Items 
                        DropDownList ddl1 = (DropDownList)FieldDetails.Rows[rowIndex].Cells[1].FindControl("DropOwnership");
                        TextBox txt1 = (TextBox)FieldDetails.Rows[rowIndex].Cells[2].FindControl("txtDimension");
                        CheckBoxList chk1 = (CheckBoxList)FieldDetails.Rows[rowIndex].Cells[3].FindControl("CheckLast12");
                        TextBox txt2 = (TextBox)FieldDetails.Rows[rowIndex].Cells[4].FindControl("txtFGpsN");
                        TextBox txt3 = (TextBox)FieldDetails.Rows[rowIndex].Cells[5].FindControl("txtFGpsE");
                        DropDownList ddl2 = (DropDownList)FieldDetails.Rows[rowIndex].Cells[6].FindControl("DropProject");
                        //bind DropDownList from database, after extracting selected value
                        SetDropDown(ddl1, GetOwnershipsForDropDown());
                        SetDropDown(ddl2, GetProjectsForDropDown());

                        drCurrentRow = dtCurrentTable.NewRow();
                        drCurrentRow["RowNumber"] = i + 1;

                        dtCurrentTable.Rows[i - 1]["DropOwnership"] = ddl1.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["txtDimension"] = txt1.Text;
                        dtCurrentTable.Rows[i - 1]["CheckLast12"] = chk1.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["txtFGpsN"] = txt2.Text;
                        dtCurrentTable.Rows[i - 1]["txtFGpsE"] = txt3.Text;
                        dtCurrentTable.Rows[i - 1]["DropProject"] = ddl2.SelectedValue;
                        rowIndex++;
                    }
                    ViewState["FieldTable"] = dtCurrentTable;
                }
            }
            else
            {
                Response.Write("ViewState is null");
            }
        }

        /// <summary>
        /// Emits one client-side array per field column (ownership, dimension, checkbox list, both
        /// coordinates and project), each listing that column's control client IDs in grid row
        /// order.
        /// </summary>
        protected void FieldDetails_PreRender(object sender, EventArgs e)
        {
            ClientScriptManager ClientScriptMgr = this.Page.ClientScript;
            foreach (GridViewRow gvr in FieldDetails.Rows)
            {
                //DropDownList Initialization
                DropDownList ddl1 = (DropDownList)gvr.FindControl("DropOwnership");
                TextBox txt1 = (TextBox)gvr.FindControl("txtDimension");
                CheckBoxList chk1 = (CheckBoxList)gvr.FindControl("CheckLast12");
                DropDownList ddl2 = (DropDownList)gvr.FindControl("DropProject");
                TextBox txt2 = (TextBox)gvr.FindControl("txtFGpsN");
                TextBox txt3 = (TextBox)gvr.FindControl("txtFGpsE");
                //Register array declaration
                ClientScriptMgr.RegisterArrayDeclaration("grdDropOwnership_Drp", "'" + ddl1.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdtxtDimension_Txt", "'" + txt1.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdCheckLast12_Chk", "'" + chk1.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdtxtFGpsN_Txt", "'" + txt2.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdtxtFGpsE_Txt", "'" + txt3.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdDropProject_Drp", "'" + ddl2.ClientID + "'");
            }
        }
        #endregion

        #region Method for returning Crops for populating dropdowns

        /// <summary>
        /// Crop names, sorted, bound into all four crop dropdowns of each crop row.
        /// </summary>
        private IQueryable GetCropsForDropDown()
        {
            var db = new DataFenberaDataContext();
            return db.CROPs.Select(c => new { Text = c.Name, Value = c.Name }).OrderBy(x => x.Text);
        }

        #endregion

        #region Crop Start Gridview

        /// <summary>
        /// Builds the crop table with one empty row, stored under CropTable. Each row has four crop
        /// dropdowns, and when saving, crop row n supplies the crops of field row n, so the two
        /// grids are paired by position.
        /// </summary>
        public void CropFirstGridViewRow()
        {
            DataTable dt = new DataTable();
            DataRow dr = null;

            dt.Columns.Add(new DataColumn("RowNumber_", typeof(string)));
            dt.Columns.Add(new DataColumn("DropCropType", typeof(string)));
            dt.Columns.Add(new DataColumn("DropCropType2", typeof(string)));
            dt.Columns.Add(new DataColumn("DropCropType3", typeof(string)));
            dt.Columns.Add(new DataColumn("DropCropType4", typeof(string)));
            dr = dt.NewRow();
            dr["RowNumber_"] = 1;
            dr["DropCropType"] = string.Empty;
            dr["DropCropType2"] = string.Empty;
            dr["DropCropType3"] = string.Empty;
            dr["DropCropType4"] = string.Empty;
            dt.Rows.Add(dr);

            //store the DataTable in ViewState
            ViewState["CropTable"] = dt;

            CropDetails.DataSource = dt;
            CropDetails.DataBind();
            SetPreviousCropData();
            // The crop grid's Add button is looked up in footer cell index 5, so that grid needs
            // at least six columns.
            Button ButtonCropAdd = (Button)CropDetails.FooterRow.Cells[5].FindControl("ButtonCropAdd");
            this.Page.Form.DefaultFocus = ButtonCropAdd.ClientID;
        }


        /// <summary>
        /// Copies each crop row's four selections into CropTable, appends one empty row numbered
        /// one past the last, rebinds CropDetails and restores the selections.
        /// </summary>
        private void AddNewCropRow()
        {
            int rowIndex = 0;

            if (ViewState["CropTable"] != null)
            {
                DataTable dtCurrentTable = (DataTable)ViewState["CropTable"];
                DataRow drCurrentRow = null;
                if (dtCurrentTable.Rows.Count > 0)
                {

                    for (int i = 1; i <= dtCurrentTable.Rows.Count; i++)
                    {
                        //extract the DropDownList Selected Items 
                        DropDownList ddl1 = (DropDownList)CropDetails.Rows[rowIndex].Cells[1].FindControl("DropCropType");
                        DropDownList ddl2 = (DropDownList)CropDetails.Rows[rowIndex].Cells[2].FindControl("DropCropType2");
                        DropDownList ddl3 = (DropDownList)CropDetails.Rows[rowIndex].Cells[3].FindControl("DropCropType3");
                        DropDownList ddl4 = (DropDownList)CropDetails.Rows[rowIndex].Cells[4].FindControl("DropCropType4");

                        //bind DropDownList from database, after extracting selected value
                        SetDropDown(ddl1, GetCropsForDropDown());
                        SetDropDown(ddl2, GetCropsForDropDown());
                        SetDropDown(ddl3, GetCropsForDropDown());
                        // All four lists share the same crop source, so the same crop can be
                        // picked in more than one slot of a row.
                        SetDropDown(ddl4, GetCropsForDropDown());

                        drCurrentRow = dtCurrentTable.NewRow();
                        drCurrentRow["RowNumber_"] = i + 1;

                        dtCurrentTable.Rows[i - 1]["DropCropType"] = ddl1.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["DropCropType2"] = ddl2.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["DropCropType3"] = ddl3.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["DropCropType4"] = ddl4.SelectedValue;
                        rowIndex++;
                    }
                    // Added after the loop so the count in the loop condition does not grow while
                    // rows are copied.
                    dtCurrentTable.Rows.Add(drCurrentRow);
                    ViewState["CropTable"] = dtCurrentTable;

                    CropDetails.DataSource = dtCurrentTable;
                    CropDetails.DataBind();
                }
            }
            else
            {
                Response.Write("ViewState is null");
            }

            //Set the ViewState DataTable data into Previous Grid
            SetPreviousCropData();
        }



        /// <summary>
        /// Refills every crop grid row from CropTable after a rebind: binds the four crop lists,
        /// numbers the row and selects the four stored crops.
        /// </summary>
        private void SetPreviousCropData()
        {
            int rowIndex = 0;
            if (ViewState["CropTable"] != null)
            {
                DataTable dt = (DataTable)ViewState["CropTable"];
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        //extact the DropDownList Selected values  
                        DropDownList ddl1 = (DropDownList)CropDetails.Rows[rowIndex].Cells[1].FindControl("DropCropType");
                        DropDownList ddl2 = (DropDownList)CropDetails.Rows[rowIndex].Cells[2].FindControl("DropCropType2");
                        DropDownList ddl3 = (DropDownList)CropDetails.Rows[rowIndex].Cells[3].FindControl("DropCropType3");
                        DropDownList ddl4 = (DropDownList)CropDetails.Rows[rowIndex].Cells[4].FindControl("DropCropType4");

                        //bind DropDownList from database, after extracting selected values
                        SetDropDown(ddl1, GetCropsForDropDown());
                        SetDropDown(ddl2, GetCropsForDropDown());
                        SetDropDown(ddl3, GetCropsForDropDown());
                        SetDropDown(ddl4, GetCropsForDropDown());

                        CropDetails.Rows[i].Cells[0].Text = Convert.ToString(i + 1);

                        //fill the DropDownList with Data from previous stored datatable
                        ddl1.SelectedValue = dt.Rows[i]["DropCropType"].ToString();
                        ddl2.SelectedValue = dt.Rows[i]["DropCropType2"].ToString();
                        ddl3.SelectedValue = dt.Rows[i]["DropCropType3"].ToString();
                        ddl4.SelectedValue = dt.Rows[i]["DropCropType4"].ToString();
                        rowIndex++;
                    }
                }
            }
        }


        /// <summary>
        /// Footer button handler for the crop grid.
        /// </summary>
        protected void ButtonCropAdd_Click(object sender, EventArgs e)
        {
            AddNewCropRow();
        }

        /// <summary>
        /// Captures the posted crop selections, then removes the clicked row only when more than
        /// one row exists, rebinds and restores the rest from CropTable.
        /// </summary>
        protected void CropDetails_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            SetCropRowData();

            if (ViewState["CropTable"] != null)
            {
                DataTable dt = (DataTable)ViewState["CropTable"];
                int rowID = e.RowIndex;
                if (dt.Rows.Count > 1)
                {
                    dt.Rows.Remove(dt.Rows[rowID]);
                    dt.NewRow();
                    ViewState["CropTable"] = dt;

                    CropDetails.DataSource = dt;
                    CropDetails.DataBind();

                    // SetPreviousCropData below numbers every row again, so these values are
                    // replaced.
                    for (int i = 0; i < CropDetails.Rows.Count - 1; i++)
                    {
                        CropDetails.Rows[i].Cells[0].Text = Convert.ToString(i + 1);
                    }

                    SetPreviousCropData();
                }
            }
        }

        /// <summary>
        /// Copies every crop row's four selections into CropTable without adding a row or
        /// rebinding; cmdsave_Click calls it before pairing crops with fields.
        /// </summary>
        private void SetCropRowData()
        {
            int rowIndex = 0;
            if (ViewState["CropTable"] != null)
            {
                DataTable dtCurrentTable = (DataTable)ViewState["CropTable"];
                DataRow drCurrentRow = null;
                if (dtCurrentTable.Rows.Count > 0)
                {
                    for (int i = 1; i <= dtCurrentTable.Rows.Count; i++)
                    {
                        //extract the DropDownList Selected Items 
                        DropDownList ddl1 = (DropDownList)CropDetails.Rows[rowIndex].Cells[2].FindControl("DropCropType");
                        DropDownList ddl2 = (DropDownList)CropDetails.Rows[rowIndex].Cells[3].FindControl("DropCropType2");
                        DropDownList ddl3 = (DropDownList)CropDetails.Rows[rowIndex].Cells[4].FindControl("DropCropType3");
                        DropDownList ddl4 = (DropDownList)CropDetails.Rows[rowIndex].Cells[5].FindControl("DropCropType4");

                        //bind DropDownList from database, after extracting selected value
                        SetDropDown(ddl1, GetCropsForDropDown());
                        SetDropDown(ddl2, GetCropsForDropDown());
                        SetDropDown(ddl3, GetCropsForDropDown());
                        SetDropDown(ddl4, GetCropsForDropDown());

                        drCurrentRow = dtCurrentTable.NewRow();
                        drCurrentRow["RowNumber_"] = i + 1;

                        dtCurrentTable.Rows[i - 1]["DropCropType"] = ddl1.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["DropCropType2"] = ddl2.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["DropCropType3"] = ddl3.SelectedValue;
                        dtCurrentTable.Rows[i - 1]["DropCropType4"] = ddl4.SelectedValue;
                        rowIndex++;
                    }
                    ViewState["CropTable"] = dtCurrentTable;
                }
            }
            else
            {
                Response.Write("ViewState is null");
            }
        }

        /// <summary>
        /// Emits four client-side arrays, one per crop slot, each listing that slot's dropdown
        /// client IDs in grid row order.
        /// </summary>
        protected void CropDetails_PreRender(object sender, EventArgs e)
        {
            ClientScriptManager ClientScriptMgr = this.Page.ClientScript;
            foreach (GridViewRow gvr in CropDetails.Rows)
            {
                //DropDownList Initialization
                DropDownList ddl1 = (DropDownList)gvr.FindControl("DropCropType");
                DropDownList ddl2 = (DropDownList)gvr.FindControl("DropCropType2");
                DropDownList ddl3 = (DropDownList)gvr.FindControl("DropCropType3");
                DropDownList ddl4 = (DropDownList)gvr.FindControl("DropCropType4");
                //Register array declaration
                ClientScriptMgr.RegisterArrayDeclaration("grdDropCropType_Drp", "'" + ddl1.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdDropCropType_Drp2", "'" + ddl2.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdDropCropType_Drp3", "'" + ddl3.ClientID + "'");
                ClientScriptMgr.RegisterArrayDeclaration("grdDropCropType_Drp4", "'" + ddl4.ClientID + "'");
            }
        }
        #endregion

        #region Saving to Database

        /// <summary>
        /// Inserts one HOUSEHOLD row with the village name, household number, head and interview
        /// date, and commits it before returning; the using block disposes the context afterwards.
        /// </summary>
        private void SaveHousehold(string Village, string HHNumber, string HHhead, DateTime date)
        {

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {

                HOUSEHOLD house = new HOUSEHOLD();

                if (Village != null || Village != "")
                {
                    house.Village = Village;
                }
                if (HHNumber != null || HHNumber != "")
                {
                    house.HHNumber = HHNumber;
                }
                if (HHhead != null || HHhead != "")
                {
                    house.HHhead = HHhead;
                }

                // The date arrives already parsed from txtinterviewdate by cmdsave_Click.
                house.InterviewDate = date;

                db.HOUSEHOLDs.InsertOnSubmit(house);
                db.SubmitChanges();

            }
        }

        /// <summary>
        /// Inserts the claimer row, linking the ID number and names to the household number and
        /// interviewer name, with the supervisor and chief flags taken from the two checkboxes.
        /// </summary>
        private void SaveClaimer(string id, string FirstName, string MiddleName, string FamilyName, string HHNumber, string Interviewer, bool Supervisor, bool Chief)
        {

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {

                HHCLAIMER claimer = new HHCLAIMER();
                if (id != null || id != "")
                {
                    claimer.IDnumber = id;
                }
                if (FirstName != null || FirstName != "")
                {
                    claimer.HHFirstName = FirstName;
                }
                if (MiddleName != null || MiddleName != "")
                {
                    claimer.HHMiddleName = MiddleName;
                }
                if (FamilyName != null || FamilyName != "")
                {
                    claimer.HHFamName = FamilyName;
                }
                if (HHNumber != null || HHNumber != "")
                {
                    claimer.HHNumber = HHNumber;
                }
                if (Interviewer != null || Interviewer != "")
                {
                    claimer.Interviewer = Interviewer;
                }

                claimer.Supervised = Supervisor;
                claimer.Chiefed = Chief;
                // A new claimer is always stored with AgriCompStatus false.
                claimer.AgriCompStatus = false;


                db.HHCLAIMERs.InsertOnSubmit(claimer);
                db.SubmitChanges();

            }
        }

        /// <summary>
        /// Inserts one COMP_TREE row for the claimer's ID. A Number of 0 leaves the entity's Number
        /// unset, so a blank productive count keeps the entity's default; an empty ProjectTask
        /// likewise leaves ProjectTask unset, which is how the "0" project choice, mapped to empty
        /// by cmdsave_Click, ends up with no task.
        /// </summary>
        private void SaveTree(string id, string treename, int Number, string GpsN, string GpsE, string ProjectTask)
        {

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {

                COMP_TREE tree = new COMP_TREE();
                if (id != null || id != "")
                {
                    tree.IDnumber = id;
                }
                if (treename != null || treename != "")
                {
                    tree.Tree = treename;
                }
                if (Number != 0)
                {
                    tree.Number = Number;
                }
                if (GpsN != null || GpsN != "")
                {
                    tree.GpsN = GpsN;
                }
                else if (GpsN == "")
                {
                    tree.GpsN = null;
                }
                if (GpsE != null || GpsE != "")
                {
                    tree.GpsE = GpsE;
                }
                else if (GpsE == "")
                {
                    tree.GpsE = null;
                }
                // A null ProjectTask passes this test and is assigned as null.
                if (ProjectTask != "")
                {
                    tree.ProjectTask = ProjectTask;
                }

                db.COMP_TREEs.InsertOnSubmit(tree);
                db.SubmitChanges();

            }
        }

        /// <summary>
        /// Draws a random field code and repeats until no COMP_FIELD row already has it.
        /// Random.Next(0, 999999999) returns 0 to 999999998, so a code has up to nine digits and no
        /// leading zeros, for example "4711" rather than "000004711".
        /// </summary>
        private string GetUniqueFieldCode()
        {
            Random random = new Random();

            var FieldCode = random.Next(0, 999999999).ToString();

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {

                // Any becomes a single existence query on FieldCode, so no field rows are loaded.
                var exists = db.COMP_FIELDs.Any(x => x.FieldCode == FieldCode);
                if (exists)
                {
                    // On a clash the method calls itself for a new draw; each call opens and
                    // disposes its own context.
                    return GetUniqueFieldCode();
                }

            }
            return FieldCode;
        }

        /// <summary>
        /// Inserts one COMP_FIELD row. FieldCode is the generated code that SaveCrop also stores,
        /// which links the field to its crops. A dimension of exactly 0.0 leaves Dimension unset,
        /// while Cultiv is stored as given.
        /// </summary>
        private void SaveField(string id, string FieldCode, string Ownership, double dimension, bool Cultiv, string GpsN, string GpsE, string ProjectTask)
        {

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                COMP_FIELD field = new COMP_FIELD();
                if (id != null || id != "")
                {
                    field.IDnumber = id;
                }
                if (FieldCode != null || FieldCode != "")
                {
                    field.FieldCode = FieldCode;
                }
                if (Ownership != null || Ownership != "")
                {
                    field.Ownership = Ownership;
                }
                if (dimension != 0.0)
                {
                    field.Dimension = dimension;
                }

                field.Cultiv = Cultiv;

                if (GpsN != null || GpsN != "")
                {
                    field.GpsN = GpsN;
                }
                else if (GpsN == "")
                {
                    field.GpsN = null;
                }
                if (GpsE != null || GpsE != "")
                {
                    field.GpsE = GpsE;
                }
                else if (GpsE == "")
                {
                    field.GpsE = null;
                }
                // As in SaveTree, an empty ProjectTask leaves the property unset.
                if (ProjectTask != "")
                {
                    field.ProjectTask = ProjectTask;
                }


                db.COMP_FIELDs.InsertOnSubmit(field);
                db.SubmitChanges();

            }
        }

        /// <summary>
        /// Stores one crop for a field under the field's code and the claimer's ID. A crop value of
        /// "0" or "none" skips the insert, so each field gets from zero to four crop rows,
        /// depending on how many of its four dropdowns hold a real crop.
        /// </summary>
        private void SaveCrop(string id, string FieldCode, string cropname)
        {

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {

                COMP_CROP crop = new COMP_CROP();
                if (id != null || id != "")
                {
                    crop.IDnumber = id;
                }
                if (FieldCode != null || FieldCode != "")
                {
                    crop.FieldCode = FieldCode;
                }
                if (cropname != null || cropname != "")
                {
                    crop.Crop = cropname;
                }
                if (cropname != "0" && cropname != "none")
                {
                    db.COMP_CROPs.InsertOnSubmit(crop);
                    db.SubmitChanges();
                }

            }
        }

        /// <summary>
        /// Inserts the FURTHER_INFO row for the claimer ID with the unresearched flag and the
        /// location, respondent comment and field comment texts.
        /// </summary>
        private void SaveAdditional(string id, bool unresearched, string Location, string Respcomm, string Fieldcomm)
        {

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {

                FURTHER_INFO info = new FURTHER_INFO();

                if (id != null || id != "")
                {
                    info.IDnumber = id;
                }

                info.FTunresearched = unresearched;

                if (Location != null || Location != "")
                {
                    info.Location = Location;
                }
                if (Respcomm != null || Respcomm != "")
                {
                    info.RespComm = Respcomm;
                }
                if (Fieldcomm != null || Fieldcomm != "")
                {
                    info.FieldComm = Fieldcomm;
                }



                db.FURTHER_INFOs.InsertOnSubmit(info);
                db.SubmitChanges();

            }
        }

        #endregion

        #region Saving all info when the SAVE button is clicked

        /// <summary>
        /// Handles the save button. It requires an access level above zero and neither the
        /// household number nor the ID number already present in the database; it then validates
        /// the input, inserts in a fixed order (household, claimer, trees, fields with crops,
        /// further info) and redirects to the confirmation page.
        /// </summary>
        protected void cmdsave_Click(object sender, EventArgs e)
        {
            var m = new Master();
            // Only a level above zero may save; any other value leads to the privileges alert at
            // the end.
            var acl = m.GetAccessLevel(User.Identity.Name);

            if (acl > 0)
            {
                // Both lookups use the box text exactly as typed.
                if (!m.isinHOUSEHOLD(txthhnumber.Text) && !m.isinHHCLAIMER(txtid.Text))
                {
                    // Every Save method opens its own DataContext and calls SubmitChanges, so each
                    // insert commits on its own. So nothing is saved unless the date, every
                    // productive count and every dimension can be read and each field row has its
                    // crop row.
                    DateTime date;
                    int count;
                    double dimension;
                    // The check reads the grid controls directly, not the ViewState tables. A
                    // blank productive count passes, but every field row needs a dimension that
                    // parses as a double. Example: 2 field rows with 1 crop row fail the count
                    // test, and a dimension of "abc" fails TryParse; either case shows the message
                    // and inserts nothing.
                    if (!DateTime.TryParse(txtinterviewdate.Text, out date)
                        || (!chkTrees.Checked && TreeDetails.Rows.Cast<GridViewRow>().Select(r => ((TextBox)r.FindControl("txtProductive")).Text).Any(t => t != "" && !int.TryParse(t, out count)))
                        || (!chkFields.Checked && (CropDetails.Rows.Count < FieldDetails.Rows.Count || FieldDetails.Rows.Cast<GridViewRow>().Any(r => !double.TryParse(((TextBox)r.FindControl("txtDimension")).Text, out dimension)))))
                    {
                        Label1.Text = "Please enter the interview date, whole numbers of productive trees, a dimension for each field and a crop row for each field";
                        return;
                    }
                    Label1.Text = "Saving houseHold information, please wait...";
                    // The household is inserted before the claimer; both take txthhnumber.Text as
                    // the household number.
                    SaveHousehold(DropDownVillage.SelectedValue, txthhnumber.Text, txthead.Text, date);
                    SaveClaimer(txtid.Text, txtFirstName.Text, txtMidname.Text, txtFamname.Text, txthhnumber.Text, DropDownInterviewer.SelectedValue, CheckSupervisor.Checked, CheckChef.Checked);
                    //save trees here
                    if (!chkTrees.Checked)
                    {
                        // Pulls the latest grid entries into TreeTable, so rows edited since the
                        // last Add or Delete postback are saved as well.
                        SetTreeRowData();
                        DataTable dtCurrentTable = ViewState["TreeTable"] as DataTable;
                        if (dtCurrentTable != null)
                        {
                            foreach (DataRow row in dtCurrentTable.Rows)
                            {
                                // Reset for each row, so a blank count is not filled with the
                                // previous row's number.
                                treenumber = 0;
                                // The ItemArray indexes follow the column order set in
                                // TreeFirstGridViewRow: 1 tree, 2 productive count, 3 north, 4
                                // east, 5 project.
                                String treename = row.ItemArray[1] as string;
                                String txtno = row.ItemArray[2] as string;
                                if (txtno != "")
                                {
                                    // The count was checked to be a whole number before the save;
                                    // empty text keeps 0, which SaveTree takes as no count.
                                    treenumber = int.Parse(txtno);
                                }
                                String txtgpsn = row.ItemArray[3] as string;
                                String txtgpse = row.ItemArray[4] as string;
                                String ProjectT = row.ItemArray[5] as string;

                                // A project value of "0" is saved as no project task; any other
                                // value, including an empty one, is passed on unchanged.
                                if (ProjectT == "0")
                                {
                                    TreeProjectTask = "";
                                }
                                else
                                {
                                    TreeProjectTask = ProjectT;
                                }
                                //save

                                SaveTree(txtid.Text, treename, treenumber, txtgpsn, txtgpse, TreeProjectTask);

                            }
                        }
                    }

                    //save Fields
                    if (!chkFields.Checked)
                    {
                        // Both tables are refreshed from their grids before fields and crops are
                        // paired by position below.
                        SetFieldRowData();
                        SetCropRowData();

                        var dtCurrFields = ViewState["FieldTable"] as DataTable;
                        var dtCurrCrops = ViewState["CropTable"] as DataTable;
                        if (dtCurrFields != null)
                        {
                            int u = 0;
                            foreach (DataRow row in dtCurrFields.Rows)
                            {
                                // u counts field rows from 1, so u - 1 is the zero-based index of
                                // the current field row.
                                u = u + 1;
                                string FieldNumber;
                                // Each field row gets its own new code, which SaveField stores and
                                // each SaveCrop call for this row repeats.
                                FieldNumber = GetUniqueFieldCode();
                                String ownerships = row.ItemArray[1] as string;
                                String dimensions = row.ItemArray[2] as string;
                                double fielddimension = Convert.ToDouble(dimensions);
                                String Cultivate = row.ItemArray[3] as string;
                                // Only the value "1" from CheckLast12 counts as cultivated; an
                                // empty or any other value saves false.
                                if (Cultivate == "1")
                                {
                                    Cultiv = true;
                                }
                                else
                                {
                                    Cultiv = false;
                                }
                                String Fgpsn = row.ItemArray[4] as string;
                                String Fgpse = row.ItemArray[5] as string;
                                String ProjectT = row.ItemArray[6] as string;
                                // Same mapping as for trees: a project value of "0" becomes an
                                // empty task, which SaveField does not assign.
                                if (ProjectT == "0")
                                {
                                    ProjectTask = "";
                                }
                                else
                                {
                                    ProjectTask = ProjectT;
                                }
                                SaveField(txtid.Text, FieldNumber, ownerships, fielddimension, Cultiv, Fgpsn, Fgpse, ProjectTask);

                                // Crop row u-1 holds the crops of field row u-1. With two field
                                // rows, crop rows 0 and 1 are read and any further crop rows are
                                // ignored; the save checked that each field row has its crop row.
                                String crop1 = dtCurrCrops.Rows[u - 1].ItemArray[1] as string;
                                String crop2 = dtCurrCrops.Rows[u - 1].ItemArray[2] as string;
                                String crop3 = dtCurrCrops.Rows[u - 1].ItemArray[3] as string;
                                String crop4 = dtCurrCrops.Rows[u - 1].ItemArray[4] as string;

                                // Each call skips the "0" and "none" choices, so unused crop slots
                                // add no rows.
                                SaveCrop(txtid.Text, FieldNumber, crop1);
                                SaveCrop(txtid.Text, FieldNumber, crop2);
                                SaveCrop(txtid.Text, FieldNumber, crop3);
                                SaveCrop(txtid.Text, FieldNumber, crop4);

                            }
                        }
                    }

                    // The further info row is saved whether or not trees or fields were skipped.
                    SaveAdditional(txtid.Text, CheckUnresearched.Checked, txtLocation.Text, txtRespCom.Text, txtFieldCom.Text);

                    Label1.Text = "HouseHold " + txthhnumber.Text + " saved";
                    // Both query values are URL-encoded, so spaces or & in the household number or
                    // the head's name stay inside their own parameters.
                    Response.Redirect("Confirmation.aspx?hhn=" + HttpUtility.UrlEncode(txthhnumber.Text) + "&hhname=" + HttpUtility.UrlEncode(txthead.Text) + "");
                }
                else
                    if (m.isinHOUSEHOLD(txthhnumber.Text))
                    {
                        // The household clash is checked first, so when both numbers already exist
                        // only this alert is written; the script is written into the response
                        // ahead of the page markup.
                        Response.Write("<script>alert('The household number provided already exists in DB');</script>");
                    }
                    else
                        if (m.isinHHCLAIMER(txtid.Text))
                        {
                            // Reached only when the household number is new but the ID number
                            // already exists.
                            Response.Write("<script>alert('The Id number provided already exists in DB');</script>");
                        }

            }
            else
            {
                // Users with an access level of zero or below get only this alert, and nothing is
                // checked or saved.
                Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }

        }
        #endregion




    }
}
