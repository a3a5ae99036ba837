#pragma warning disable 1591

namespace telraria
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="KIBALIBASE")]
	public partial class DataFenberaDataContext : System.Data.Linq.DataContext
	{

		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

    #region Extensibility Method Definitions
    partial void OnCreated();
    #endregion

		public DataFenberaDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["KIBALIBASEConnectionString"].ConnectionString, mappingSource)
		{
			OnCreated();
		}

		public DataFenberaDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public DataFenberaDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public DataFenberaDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public DataFenberaDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public System.Data.Linq.Table<COMP_CROP> COMP_CROPs
		{
			get
			{
				return this.GetTable<COMP_CROP>();
			}
		}

		public System.Data.Linq.Table<VILLAGE> VILLAGEs
		{
			get
			{
				return this.GetTable<VILLAGE>();
			}
		}

		public System.Data.Linq.Table<COMP_FIELD> COMP_FIELDs
		{
			get
			{
				return this.GetTable<COMP_FIELD>();
			}
		}

		public System.Data.Linq.Table<COMP_TREE> COMP_TREEs
		{
			get
			{
				return this.GetTable<COMP_TREE>();
			}
		}

		public System.Data.Linq.Table<CROP> CROPs
		{
			get
			{
				return this.GetTable<CROP>();
			}
		}

		public System.Data.Linq.Table<FIELDSOWNERSHIP> FIELDSOWNERSHIPs
		{
			get
			{
				return this.GetTable<FIELDSOWNERSHIP>();
			}
		}

		public System.Data.Linq.Table<FURTHER_INFO> FURTHER_INFOs
		{
			get
			{
				return this.GetTable<FURTHER_INFO>();
			}
		}

		public System.Data.Linq.Table<HHCLAIMER> HHCLAIMERs
		{
			get
			{
				return this.GetTable<HHCLAIMER>();
			}
		}

		public System.Data.Linq.Table<HOUSEHOLD> HOUSEHOLDs
		{
			get
			{
				return this.GetTable<HOUSEHOLD>();
			}
		}

		public System.Data.Linq.Table<INTERVIEWER> INTERVIEWERs
		{
			get
			{
				return this.GetTable<INTERVIEWER>();
			}
		}

		public System.Data.Linq.Table<PROJECT> PROJECTs
		{
			get
			{
				return this.GetTable<PROJECT>();
			}
		}

		public System.Data.Linq.Table<SECURITY> SECURITies
		{
			get
			{
				return this.GetTable<SECURITY>();
			}
		}

		public System.Data.Linq.Table<TREE> TREEs
		{
			get
			{
				return this.GetTable<TREE>();
			}
		}

		public System.Data.Linq.Table<GPS_STATUS> GPS_STATUS
		{
			get
			{
				return this.GetTable<GPS_STATUS>();
			}
		}

		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.Proc_Edit_household_number")]
		public int Proc_Edit_household_number([global::System.Data.Linq.Mapping.ParameterAttribute(Name="CurrentHHNumber", DbType="VarChar(50)")] string currentHHNumber, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="NewHHNumber", DbType="VarChar(50)")] string newHHNumber)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), currentHHNumber, newHHNumber);
			return ((int)(result.ReturnValue));
		}

		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.Proc_Edit_id_number")]
		public int Proc_Edit_id_number([global::System.Data.Linq.Mapping.ParameterAttribute(Name="CurrentIDNumber", DbType="VarChar(50)")] string currentIDNumber, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="NewIDNumber", DbType="VarChar(50)")] string newIDNumber)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), currentIDNumber, newIDNumber);
			return ((int)(result.ReturnValue));
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.COMP_CROPS")]
	public partial class COMP_CROP : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Auto;
		
		private string _IDnumber;
		
		private string _FieldCode;
		
		private string _Crop;
		
		private EntityRef<COMP_FIELD> _COMP_FIELD;
		
		private EntityRef<CROP> _CROP1;
		
		private EntityRef<HHCLAIMER> _HHCLAIMER;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnAutoChanging(int value);
    partial void OnAutoChanged();
    partial void OnIDnumberChanging(string value);
    partial void OnIDnumberChanged();
    partial void OnFieldCodeChanging(string value);
    partial void OnFieldCodeChanged();
    partial void OnCropChanging(string value);
    partial void OnCropChanged();
    #endregion
		
		public COMP_CROP()
		{
			this._COMP_FIELD = default(EntityRef<COMP_FIELD>);
			this._CROP1 = default(EntityRef<CROP>);
			this._HHCLAIMER = default(EntityRef<HHCLAIMER>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Auto", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int Auto
		{
			get
			{
				return this._Auto;
			}
			set
			{
				if ((this._Auto != value))
				{
					this.OnAutoChanging(value);
					this.SendPropertyChanging();
					this._Auto = value;
					this.SendPropertyChanged("Auto");
					this.OnAutoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDnumber", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string IDnumber
		{
			get
			{
				return this._IDnumber;
			}
			set
			{
				if ((this._IDnumber != value))
				{
					if (this._HHCLAIMER.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDnumberChanging(value);
					this.SendPropertyChanging();
					this._IDnumber = value;
					this.SendPropertyChanged("IDnumber");
					this.OnIDnumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FieldCode", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string FieldCode
		{
			get
			{
				return this._FieldCode;
			}
			set
			{
				if ((this._FieldCode != value))
				{
					if (this._COMP_FIELD.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFieldCodeChanging(value);
					this.SendPropertyChanging();
					this._FieldCode = value;
					this.SendPropertyChanged("FieldCode");
					this.OnFieldCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Crop", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Crop
		{
			get
			{
				return this._Crop;
			}
			set
			{
				if ((this._Crop != value))
				{
					if (this._CROP1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCropChanging(value);
					this.SendPropertyChanging();
					this._Crop = value;
					this.SendPropertyChanged("Crop");
					this.OnCropChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="COMP_FIELD_COMP_CROP", Storage="_COMP_FIELD", ThisKey="FieldCode", OtherKey="FieldCode", IsForeignKey=true)]
		public COMP_FIELD COMP_FIELD
		{
			get
			{
				return this._COMP_FIELD.Entity;
			}
			set
			{
				COMP_FIELD previousValue = this._COMP_FIELD.Entity;
				if (((previousValue != value) 
							|| (this._COMP_FIELD.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._COMP_FIELD.Entity = null;
						previousValue.COMP_CROPs.Remove(this);
					}
					this._COMP_FIELD.Entity = value;
					if ((value != null))
					{
						value.COMP_CROPs.Add(this);
						this._FieldCode = value.FieldCode;
					}
					else
					{
						this._FieldCode = default(string);
					}
					this.SendPropertyChanged("COMP_FIELD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CROP_COMP_CROP", Storage="_CROP1", ThisKey="Crop", OtherKey="Name", IsForeignKey=true)]
		public CROP CROP1
		{
			get
			{
				return this._CROP1.Entity;
			}
			set
			{
				CROP previousValue = this._CROP1.Entity;
				if (((previousValue != value) 
							|| (this._CROP1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CROP1.Entity = null;
						previousValue.COMP_CROPs.Remove(this);
					}
					this._CROP1.Entity = value;
					if ((value != null))
					{
						value.COMP_CROPs.Add(this);
						this._Crop = value.Name;
					}
					else
					{
						this._Crop = default(string);
					}
					this.SendPropertyChanged("CROP1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_COMP_CROP", Storage="_HHCLAIMER", ThisKey="IDnumber", OtherKey="IDnumber", IsForeignKey=true)]
		public HHCLAIMER HHCLAIMER
		{
			get
			{
				return this._HHCLAIMER.Entity;
			}
			set
			{
				HHCLAIMER previousValue = this._HHCLAIMER.Entity;
				if (((previousValue != value) 
							|| (this._HHCLAIMER.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._HHCLAIMER.Entity = null;
						previousValue.COMP_CROPs.Remove(this);
					}
					this._HHCLAIMER.Entity = value;
					if ((value != null))
					{
						value.COMP_CROPs.Add(this);
						this._IDnumber = value.IDnumber;
					}
					else
					{
						this._IDnumber = default(string);
					}
					this.SendPropertyChanged("HHCLAIMER");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.VILLAGES")]
	public partial class VILLAGE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Name;
		
		private EntitySet<HOUSEHOLD> _HOUSEHOLDs;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    #endregion
		
		public VILLAGE()
		{
			this._HOUSEHOLDs = new EntitySet<HOUSEHOLD>(new Action<HOUSEHOLD>(this.attach_HOUSEHOLDs), new Action<HOUSEHOLD>(this.detach_HOUSEHOLDs));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VILLAGE_HOUSEHOLD", Storage="_HOUSEHOLDs", ThisKey="Name", OtherKey="Village")]
		public EntitySet<HOUSEHOLD> HOUSEHOLDs
		{
			get
			{
				return this._HOUSEHOLDs;
			}
			set
			{
				this._HOUSEHOLDs.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void attach_HOUSEHOLDs(HOUSEHOLD entity)
		{
			this.SendPropertyChanging();
			entity.VILLAGE1 = this;
		}

		private void detach_HOUSEHOLDs(HOUSEHOLD entity)
		{
			this.SendPropertyChanging();
			entity.VILLAGE1 = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.COMP_FIELDS")]
	public partial class COMP_FIELD : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private string _IDnumber;

		private string _FieldCode;

		private string _Ownership;

		private double _Dimension;

		private System.Nullable<bool> _Cultiv;

		private string _ProjectTask;

		private string _GpsN;

		private string _GpsE;

		private EntitySet<COMP_CROP> _COMP_CROPs;

		private EntityRef<FIELDSOWNERSHIP> _FIELDSOWNERSHIP;

		private EntityRef<HHCLAIMER> _HHCLAIMER;

		private EntityRef<PROJECT> _PROJECT;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnIDnumberChanging(string value);
    partial void OnIDnumberChanged();
    partial void OnFieldCodeChanging(string value);
    partial void OnFieldCodeChanged();
    partial void OnOwnershipChanging(string value);
    partial void OnOwnershipChanged();
    partial void OnDimensionChanging(double value);
    partial void OnDimensionChanged();
    partial void OnCultivChanging(System.Nullable<bool> value);
    partial void OnCultivChanged();
    partial void OnProjectTaskChanging(string value);
    partial void OnProjectTaskChanged();
    partial void OnGpsNChanging(string value);
    partial void OnGpsNChanged();
    partial void OnGpsEChanging(string value);
    partial void OnGpsEChanged();
    #endregion

		public COMP_FIELD()
		{
			this._COMP_CROPs = new EntitySet<COMP_CROP>(new Action<COMP_CROP>(this.attach_COMP_CROPs), new Action<COMP_CROP>(this.detach_COMP_CROPs));
			this._FIELDSOWNERSHIP = default(EntityRef<FIELDSOWNERSHIP>);
			this._HHCLAIMER = default(EntityRef<HHCLAIMER>);
			this._PROJECT = default(EntityRef<PROJECT>);
			OnCreated();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDnumber", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string IDnumber
		{
			get
			{
				return this._IDnumber;
			}
			set
			{
				if ((this._IDnumber != value))
				{
					if (this._HHCLAIMER.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDnumberChanging(value);
					this.SendPropertyChanging();
					this._IDnumber = value;
					this.SendPropertyChanged("IDnumber");
					this.OnIDnumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FieldCode", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string FieldCode
		{
			get
			{
				return this._FieldCode;
			}
			set
			{
				if ((this._FieldCode != value))
				{
					this.OnFieldCodeChanging(value);
					this.SendPropertyChanging();
					this._FieldCode = value;
					this.SendPropertyChanged("FieldCode");
					this.OnFieldCodeChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ownership", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Ownership
		{
			get
			{
				return this._Ownership;
			}
			set
			{
				if ((this._Ownership != value))
				{
					if (this._FIELDSOWNERSHIP.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnOwnershipChanging(value);
					this.SendPropertyChanging();
					this._Ownership = value;
					this.SendPropertyChanged("Ownership");
					this.OnOwnershipChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dimension", DbType="Float NOT NULL")]
		public double Dimension
		{
			get
			{
				return this._Dimension;
			}
			set
			{
				if ((this._Dimension != value))
				{
					this.OnDimensionChanging(value);
					this.SendPropertyChanging();
					this._Dimension = value;
					this.SendPropertyChanged("Dimension");
					this.OnDimensionChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cultiv", DbType="Bit")]
		public System.Nullable<bool> Cultiv
		{
			get
			{
				return this._Cultiv;
			}
			set
			{
				if ((this._Cultiv != value))
				{
					this.OnCultivChanging(value);
					this.SendPropertyChanging();
					this._Cultiv = value;
					this.SendPropertyChanged("Cultiv");
					this.OnCultivChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectTask", DbType="VarChar(50)")]
		public string ProjectTask
		{
			get
			{
				return this._ProjectTask;
			}
			set
			{
				if ((this._ProjectTask != value))
				{
					if (this._PROJECT.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnProjectTaskChanging(value);
					this.SendPropertyChanging();
					this._ProjectTask = value;
					this.SendPropertyChanged("ProjectTask");
					this.OnProjectTaskChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GpsN", DbType="VarChar(7)")]
		public string GpsN
		{
			get
			{
				return this._GpsN;
			}
			set
			{
				if ((this._GpsN != value))
				{
					this.OnGpsNChanging(value);
					this.SendPropertyChanging();
					this._GpsN = value;
					this.SendPropertyChanged("GpsN");
					this.OnGpsNChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GpsE", DbType="VarChar(7)")]
		public string GpsE
		{
			get
			{
				return this._GpsE;
			}
			set
			{
				if ((this._GpsE != value))
				{
					this.OnGpsEChanging(value);
					this.SendPropertyChanging();
					this._GpsE = value;
					this.SendPropertyChanged("GpsE");
					this.OnGpsEChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="COMP_FIELD_COMP_CROP", Storage="_COMP_CROPs", ThisKey="FieldCode", OtherKey="FieldCode")]
		public EntitySet<COMP_CROP> COMP_CROPs
		{
			get
			{
				return this._COMP_CROPs;
			}
			set
			{
				this._COMP_CROPs.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FIELDSOWNERSHIP_COMP_FIELD", Storage="_FIELDSOWNERSHIP", ThisKey="Ownership", OtherKey="Title", IsForeignKey=true)]
		public FIELDSOWNERSHIP FIELDSOWNERSHIP
		{
			get
			{
				return this._FIELDSOWNERSHIP.Entity;
			}
			set
			{
				FIELDSOWNERSHIP previousValue = this._FIELDSOWNERSHIP.Entity;
				if (((previousValue != value) 
							|| (this._FIELDSOWNERSHIP.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._FIELDSOWNERSHIP.Entity = null;
						previousValue.COMP_FIELDs.Remove(this);
					}
					this._FIELDSOWNERSHIP.Entity = value;
					if ((value != null))
					{
						value.COMP_FIELDs.Add(this);
						this._Ownership = value.Title;
					}
					else
					{
						this._Ownership = default(string);
					}
					this.SendPropertyChanged("FIELDSOWNERSHIP");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_COMP_FIELD", Storage="_HHCLAIMER", ThisKey="IDnumber", OtherKey="IDnumber", IsForeignKey=true)]
		public HHCLAIMER HHCLAIMER
		{
			get
			{
				return this._HHCLAIMER.Entity;
			}
			set
			{
				HHCLAIMER previousValue = this._HHCLAIMER.Entity;
				if (((previousValue != value) 
							|| (this._HHCLAIMER.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._HHCLAIMER.Entity = null;
						previousValue.COMP_FIELDs.Remove(this);
					}
					this._HHCLAIMER.Entity = value;
					if ((value != null))
					{
						value.COMP_FIELDs.Add(this);
						this._IDnumber = value.IDnumber;
					}
					else
					{
						this._IDnumber = default(string);
					}
					this.SendPropertyChanged("HHCLAIMER");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PROJECT_COMP_FIELD", Storage="_PROJECT", ThisKey="ProjectTask", OtherKey="Name", IsForeignKey=true)]
		public PROJECT PROJECT
		{
			get
			{
				return this._PROJECT.Entity;
			}
			set
			{
				PROJECT previousValue = this._PROJECT.Entity;
				if (((previousValue != value)
							|| (this._PROJECT.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._PROJECT.Entity = null;
						previousValue.COMP_FIELDs.Remove(this);
					}
					this._PROJECT.Entity = value;
					if ((value != null))
					{
						value.COMP_FIELDs.Add(this);
						this._ProjectTask = value.Name;
					}
					else
					{
						this._ProjectTask = default(string);
					}
					this.SendPropertyChanged("PROJECT");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void attach_COMP_CROPs(COMP_CROP entity)
		{
			this.SendPropertyChanging();
			entity.COMP_FIELD = this;
		}

		private void detach_COMP_CROPs(COMP_CROP entity)
		{
			this.SendPropertyChanging();
			entity.COMP_FIELD = null;
		}
	}
}
#pragma warning restore 1591
