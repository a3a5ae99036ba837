#pragma warning disable 1591

namespace telraria
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PROJECTS")]
	public partial class PROJECT : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Name;
		
		private EntitySet<COMP_FIELD> _COMP_FIELDs;
		
		private EntitySet<COMP_TREE> _COMP_TREEs;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    #endregion
		
		public PROJECT()
		{
			this._COMP_FIELDs = new EntitySet<COMP_FIELD>(new Action<COMP_FIELD>(this.attach_COMP_FIELDs), new Action<COMP_FIELD>(this.detach_COMP_FIELDs));
			this._COMP_TREEs = new EntitySet<COMP_TREE>(new Action<COMP_TREE>(this.attach_COMP_TREEs), new Action<COMP_TREE>(this.detach_COMP_TREEs));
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PROJECT_COMP_FIELD", Storage="_COMP_FIELDs", ThisKey="Name", OtherKey="ProjectTask")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PROJECT_COMP_TREE", Storage="_COMP_TREEs", ThisKey="Name", OtherKey="ProjectTask")]
		public EntitySet<COMP_TREE> COMP_TREEs
		{
			get
			{
				return this._COMP_TREEs;
			}
			set
			{
				this._COMP_TREEs.Assign(value);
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
			entity.PROJECT = this;
		}
		
		private void detach_COMP_FIELDs(COMP_FIELD entity)
		{
			this.SendPropertyChanging();
			entity.PROJECT = null;
		}
		
		private void attach_COMP_TREEs(COMP_TREE entity)
		{
			this.SendPropertyChanging();
			entity.PROJECT = this;
		}
		
		private void detach_COMP_TREEs(COMP_TREE entity)
		{
			this.SendPropertyChanging();
			entity.PROJECT = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TREES")]
	public partial class TREE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Name;
		
		private double _Rate;
		
		private EntitySet<COMP_TREE> _COMP_TREEs;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnRateChanging(double value);
    partial void OnRateChanged();
    #endregion
		
		public TREE()
		{
			this._COMP_TREEs = new EntitySet<COMP_TREE>(new Action<COMP_TREE>(this.attach_COMP_TREEs), new Action<COMP_TREE>(this.detach_COMP_TREEs));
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TREE_COMP_TREE", Storage="_COMP_TREEs", ThisKey="Name", OtherKey="Tree")]
		public EntitySet<COMP_TREE> COMP_TREEs
		{
			get
			{
				return this._COMP_TREEs;
			}
			set
			{
				this._COMP_TREEs.Assign(value);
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
		
		private void attach_COMP_TREEs(COMP_TREE entity)
		{
			this.SendPropertyChanging();
			entity.TREE1 = this;
		}
		
		private void detach_COMP_TREEs(COMP_TREE entity)
		{
			this.SendPropertyChanging();
			entity.TREE1 = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SECURITY")]
	public partial class SECURITY : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Username;
		
		private string _Password;
		
		private int _AccessLevel;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnUsernameChanging(string value);
    partial void OnUsernameChanged();
    partial void OnPasswordChanging(string value);
    partial void OnPasswordChanged();
    partial void OnAccessLevelChanging(int value);
    partial void OnAccessLevelChanged();
    #endregion
		
		public SECURITY()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Username", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string Username
		{
			get
			{
				return this._Username;
			}
			set
			{
				if ((this._Username != value))
				{
					this.OnUsernameChanging(value);
					this.SendPropertyChanging();
					this._Username = value;
					this.SendPropertyChanged("Username");
					this.OnUsernameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="VarChar(64) NOT NULL", CanBeNull=false)]
		public string Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				if ((this._Password != value))
				{
					this.OnPasswordChanging(value);
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
					this.OnPasswordChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccessLevel", DbType="Int NOT NULL")]
		public int AccessLevel
		{
			get
			{
				return this._AccessLevel;
			}
			set
			{
				if ((this._AccessLevel != value))
				{
					this.OnAccessLevelChanging(value);
					this.SendPropertyChanging();
					this._AccessLevel = value;
					this.SendPropertyChanged("AccessLevel");
					this.OnAccessLevelChanged();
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.GPS_STATUS")]
	public partial class GPS_STATUS : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Auto;
		
		private string _IDNumber;
		
		private string _GpsN;
		
		private string _GpsE;
		
		private System.Nullable<bool> _Status;
		
		private EntityRef<HHCLAIMER> _HHCLAIMER;

    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnAutoChanging(int value);
    partial void OnAutoChanged();
    partial void OnIDNumberChanging(string value);
    partial void OnIDNumberChanged();
    partial void OnGpsNChanging(string value);
    partial void OnGpsNChanged();
    partial void OnGpsEChanging(string value);
    partial void OnGpsEChanged();
    partial void OnStatusChanging(System.Nullable<bool> value);
    partial void OnStatusChanged();
    #endregion
		
		public GPS_STATUS()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDNumber", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string IDNumber
		{
			get
			{
				return this._IDNumber;
			}
			set
			{
				if ((this._IDNumber != value))
				{
					if (this._HHCLAIMER.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDNumberChanging(value);
					this.SendPropertyChanging();
					this._IDNumber = value;
					this.SendPropertyChanged("IDNumber");
					this.OnIDNumberChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="Bit")]
		public System.Nullable<bool> Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if ((this._Status != value))
				{
					this.OnStatusChanging(value);
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
					this.OnStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_GPS_STATUS", Storage="_HHCLAIMER", ThisKey="IDNumber", OtherKey="IDnumber", IsForeignKey=true)]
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
						previousValue.GPS_STATUS.Remove(this);
					}
					this._HHCLAIMER.Entity = value;
					if ((value != null))
					{
						value.GPS_STATUS.Add(this);
						this._IDNumber = value.IDnumber;
					}
					else
					{
						this._IDNumber = default(string);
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
