using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System;

namespace telraria
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.COMP_TREES")]
	public partial class COMP_TREE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TreeCode;
		
		private string _IDnumber;
		
		private string _Tree;
		
		private int _Number;
		
		private string _ProjectTask;
		
		private string _GpsN;
		
		private string _GpsE;
		
		private EntityRef<HHCLAIMER> _HHCLAIMER;
		
		private EntityRef<PROJECT> _PROJECT;
		
		private EntityRef<TREE> _TREE1;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnTreeCodeChanging(int value);
    partial void OnTreeCodeChanged();
    partial void OnIDnumberChanging(string value);
    partial void OnIDnumberChanged();
    partial void OnTreeChanging(string value);
    partial void OnTreeChanged();
    partial void OnNumberChanging(int value);
    partial void OnNumberChanged();
    partial void OnProjectTaskChanging(string value);
    partial void OnProjectTaskChanged();
    partial void OnGpsNChanging(string value);
    partial void OnGpsNChanged();
    partial void OnGpsEChanging(string value);
    partial void OnGpsEChanged();
    #endregion
		
		public COMP_TREE()
		{
			this._HHCLAIMER = default(EntityRef<HHCLAIMER>);
			this._PROJECT = default(EntityRef<PROJECT>);
			this._TREE1 = default(EntityRef<TREE>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TreeCode", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TreeCode
		{
			get
			{
				return this._TreeCode;
			}
			set
			{
				if ((this._TreeCode != value))
				{
					this.OnTreeCodeChanging(value);
					this.SendPropertyChanging();
					this._TreeCode = value;
					this.SendPropertyChanged("TreeCode");
					this.OnTreeCodeChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tree", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Tree
		{
			get
			{
				return this._Tree;
			}
			set
			{
				if ((this._Tree != value))
				{
					if (this._TREE1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTreeChanging(value);
					this.SendPropertyChanging();
					this._Tree = value;
					this.SendPropertyChanged("Tree");
					this.OnTreeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Number", DbType="Int NOT NULL")]
		public int Number
		{
			get
			{
				return this._Number;
			}
			set
			{
				if ((this._Number != value))
				{
					this.OnNumberChanging(value);
					this.SendPropertyChanging();
					this._Number = value;
					this.SendPropertyChanged("Number");
					this.OnNumberChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_COMP_TREE", Storage="_HHCLAIMER", ThisKey="IDnumber", OtherKey="IDnumber", IsForeignKey=true)]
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
						previousValue.COMP_TREEs.Remove(this);
					}
					this._HHCLAIMER.Entity = value;
					if ((value != null))
					{
						value.COMP_TREEs.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PROJECT_COMP_TREE", Storage="_PROJECT", ThisKey="ProjectTask", OtherKey="Name", IsForeignKey=true)]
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
						previousValue.COMP_TREEs.Remove(this);
					}
					this._PROJECT.Entity = value;
					if ((value != null))
					{
						value.COMP_TREEs.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TREE_COMP_TREE", Storage="_TREE1", ThisKey="Tree", OtherKey="Name", IsForeignKey=true)]
		public TREE TREE1
		{
			get
			{
				return this._TREE1.Entity;
			}
			set
			{
				TREE previousValue = this._TREE1.Entity;
				if (((previousValue != value) 
							|| (this._TREE1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TREE1.Entity = null;
						previousValue.COMP_TREEs.Remove(this);
					}
					this._TREE1.Entity = value;
					if ((value != null))
					{
						value.COMP_TREEs.Add(this);
						this._Tree = value.Name;
					}
					else
					{
						this._Tree = default(string);
					}
					this.SendPropertyChanged("TREE1");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CROPS")]
	public partial class CROP : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Name;
		
		private double _Rate;
		
		private EntitySet<COMP_CROP> _COMP_CROPs;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnRateChanging(double value);
    partial void OnRateChanged();
    #endregion
		
		public CROP()
		{
			this._COMP_CROPs = new EntitySet<COMP_CROP>(new Action<COMP_CROP>(this.attach_COMP_CROPs), new Action<COMP_CROP>(this.detach_COMP_CROPs));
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Rate", DbType="Float NOT NULL")]
		public double Rate
		{
			get
			{
				return this._Rate;
			}
			set
			{
				if ((this._Rate != value))
				{
					this.OnRateChanging(value);
					this.SendPropertyChanging();
					this._Rate = value;
					this.SendPropertyChanged("Rate");
					this.OnRateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CROP_COMP_CROP", Storage="_COMP_CROPs", ThisKey="Name", OtherKey="Crop")]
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
			entity.CROP1 = this;
		}
		
		private void detach_COMP_CROPs(COMP_CROP entity)
		{
			this.SendPropertyChanging();
			entity.CROP1 = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FIELDSOWNERSHIPS")]
	public partial class FIELDSOWNERSHIP : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Title;
		
		private EntitySet<COMP_FIELD> _COMP_FIELDs;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    #endregion
		
		public FIELDSOWNERSHIP()
		{
			this._COMP_FIELDs = new EntitySet<COMP_FIELD>(new Action<COMP_FIELD>(this.attach_COMP_FIELDs), new Action<COMP_FIELD>(this.detach_COMP_FIELDs));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FIELDSOWNERSHIP_COMP_FIELD", Storage="_COMP_FIELDs", ThisKey="Title", OtherKey="Ownership")]
		public EntitySet<COMP_FIELD> COMP_FIELDs
		{
			get
			{
				return this._COMP_FIELDs;
			}
			set
			{
				this._COMP_FIELDs.Assign(value);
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
		
		private void attach_COMP_FIELDs(COMP_FIELD entity)
		{
			this.SendPropertyChanging();
			entity.FIELDSOWNERSHIP = this;
		}
		
		private void detach_COMP_FIELDs(COMP_FIELD entity)
		{
			this.SendPropertyChanging();
			entity.FIELDSOWNERSHIP = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FURTHER_INFO")]
	public partial class FURTHER_INFO : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Auto;
		
		private string _IDnumber;
		
		private System.Nullable<bool> _FTunresearched;
		
		private string _Location;
		
		private string _RespComm;
		
		private string _FieldComm;
		
		private EntityRef<HHCLAIMER> _HHCLAIMER;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnAutoChanging(int value);
    partial void OnAutoChanged();
    partial void OnIDnumberChanging(string value);
    partial void OnIDnumberChanged();
    partial void OnFTunresearchedChanging(System.Nullable<bool> value);
    partial void OnFTunresearchedChanged();
    partial void OnLocationChanging(string value);
    partial void OnLocationChanged();
    partial void OnRespCommChanging(string value);
    partial void OnRespCommChanged();
    partial void OnFieldCommChanging(string value);
    partial void OnFieldCommChanged();
    #endregion
		
		public FURTHER_INFO()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FTunresearched", DbType="Bit")]
		public System.Nullable<bool> FTunresearched
		{
			get
			{
				return this._FTunresearched;
			}
			set
			{
				if ((this._FTunresearched != value))
				{
					this.OnFTunresearchedChanging(value);
					this.SendPropertyChanging();
					this._FTunresearched = value;
					this.SendPropertyChanged("FTunresearched");
					this.OnFTunresearchedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Location", DbType="VarChar(50)")]
		public string Location
		{
			get
			{
				return this._Location;
			}
			set
			{
				if ((this._Location != value))
				{
					this.OnLocationChanging(value);
					this.SendPropertyChanging();
					this._Location = value;
					this.SendPropertyChanged("Location");
					this.OnLocationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RespComm", DbType="Text", UpdateCheck=UpdateCheck.Never)]
		public string RespComm
		{
			get
			{
				return this._RespComm;
			}
			set
			{
				if ((this._RespComm != value))
				{
					this.OnRespCommChanging(value);
					this.SendPropertyChanging();
					this._RespComm = value;
					this.SendPropertyChanged("RespComm");
					this.OnRespCommChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FieldComm", DbType="Text", UpdateCheck=UpdateCheck.Never)]
		public string FieldComm
		{
			get
			{
				return this._FieldComm;
			}
			set
			{
				if ((this._FieldComm != value))
				{
					this.OnFieldCommChanging(value);
					this.SendPropertyChanging();
					this._FieldComm = value;
					this.SendPropertyChanged("FieldComm");
					this.OnFieldCommChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_FURTHER_INFO", Storage="_HHCLAIMER", ThisKey="IDnumber", OtherKey="IDnumber", IsForeignKey=true)]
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
						previousValue.FURTHER_INFOs.Remove(this);
					}
					this._HHCLAIMER.Entity = value;
					if ((value != null))
					{
						value.FURTHER_INFOs.Add(this);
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
}
#pragma warning restore 1591
