#pragma warning disable 1591

namespace telraria
{
    using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.HHCLAIMER")]
	public partial class HHCLAIMER : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _IDnumber;
		
		private string _HHFirstName;
		
		private string _HHMiddleName;
		
		private string _HHFamName;
		
		private string _HHNumber;
		
		private string _Interviewer;
		
		private System.Nullable<bool> _Supervised;
		
		private System.Nullable<bool> _Chiefed;
		
		private bool _AgriCompStatus;
		
		private EntitySet<COMP_CROP> _COMP_CROPs;
		
		private EntitySet<COMP_FIELD> _COMP_FIELDs;
		
		private EntitySet<COMP_TREE> _COMP_TREEs;
		
		private EntitySet<FURTHER_INFO> _FURTHER_INFOs;
		
		private EntitySet<GPS_STATUS> _GPS_STATUS;
		
		private EntityRef<HOUSEHOLD> _HOUSEHOLD;
		
		private EntityRef<INTERVIEWER> _INTERVIEWER1;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnIDnumberChanging(string value);
    partial void OnIDnumberChanged();
    partial void OnHHFirstNameChanging(string value);
    partial void OnHHFirstNameChanged();
    partial void OnHHMiddleNameChanging(string value);
    partial void OnHHMiddleNameChanged();
    partial void OnHHFamNameChanging(string value);
    partial void OnHHFamNameChanged();
    partial void OnHHNumberChanging(string value);
    partial void OnHHNumberChanged();
    partial void OnInterviewerChanging(string value);
    partial void OnInterviewerChanged();
    partial void OnSupervisedChanging(System.Nullable<bool> value);
    partial void OnSupervisedChanged();
    partial void OnChiefedChanging(System.Nullable<bool> value);
    partial void OnChiefedChanged();
    partial void OnAgriCompStatusChanging(bool value);
    partial void OnAgriCompStatusChanged();
    #endregion

		public HHCLAIMER()
		{
			this._COMP_CROPs = new EntitySet<COMP_CROP>(new Action<COMP_CROP>(this.attach_COMP_CROPs), new Action<COMP_CROP>(this.detach_COMP_CROPs));
			this._COMP_FIELDs = new EntitySet<COMP_FIELD>(new Action<COMP_FIELD>(this.attach_COMP_FIELDs), new Action<COMP_FIELD>(this.detach_COMP_FIELDs));
			this._COMP_TREEs = new EntitySet<COMP_TREE>(new Action<COMP_TREE>(this.attach_COMP_TREEs), new Action<COMP_TREE>(this.detach_COMP_TREEs));
			this._FURTHER_INFOs = new EntitySet<FURTHER_INFO>(new Action<FURTHER_INFO>(this.attach_FURTHER_INFOs), new Action<FURTHER_INFO>(this.detach_FURTHER_INFOs));
			this._GPS_STATUS = new EntitySet<GPS_STATUS>(new Action<GPS_STATUS>(this.attach_GPS_STATUS), new Action<GPS_STATUS>(this.detach_GPS_STATUS));
			this._HOUSEHOLD = default(EntityRef<HOUSEHOLD>);
			this._INTERVIEWER1 = default(EntityRef<INTERVIEWER>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDnumber", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					this.OnIDnumberChanging(value);
					this.SendPropertyChanging();
					this._IDnumber = value;
					this.SendPropertyChanged("IDnumber");
					this.OnIDnumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HHFirstName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string HHFirstName
		{
			get
			{
				return this._HHFirstName;
			}
			set
			{
				if ((this._HHFirstName != value))
				{
					this.OnHHFirstNameChanging(value);
					this.SendPropertyChanging();
					this._HHFirstName = value;
					this.SendPropertyChanged("HHFirstName");
					this.OnHHFirstNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HHMiddleName", DbType="VarChar(50)")]
		public string HHMiddleName
		{
			get
			{
				return this._HHMiddleName;
			}
			set
			{
				if ((this._HHMiddleName != value))
				{
					this.OnHHMiddleNameChanging(value);
					this.SendPropertyChanging();
					this._HHMiddleName = value;
					this.SendPropertyChanged("HHMiddleName");
					this.OnHHMiddleNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HHFamName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string HHFamName
		{
			get
			{
				return this._HHFamName;
			}
			set
			{
				if ((this._HHFamName != value))
				{
					this.OnHHFamNameChanging(value);
					this.SendPropertyChanging();
					this._HHFamName = value;
					this.SendPropertyChanged("HHFamName");
					this.OnHHFamNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HHNumber", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string HHNumber
		{
			get
			{
				return this._HHNumber;
			}
			set
			{
				if ((this._HHNumber != value))
				{
					if (this._HOUSEHOLD.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnHHNumberChanging(value);
					this.SendPropertyChanging();
					this._HHNumber = value;
					this.SendPropertyChanged("HHNumber");
					this.OnHHNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Interviewer", DbType="VarChar(50)")]
		public string Interviewer
		{
			get
			{
				return this._Interviewer;
			}
			set
			{
				if ((this._Interviewer != value))
				{
					if (this._INTERVIEWER1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnInterviewerChanging(value);
					this.SendPropertyChanging();
					this._Interviewer = value;
					this.SendPropertyChanged("Interviewer");
					this.OnInterviewerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Supervised", DbType="Bit")]
		public System.Nullable<bool> Supervised
		{
			get
			{
				return this._Supervised;
			}
			set
			{
				if ((this._Supervised != value))
				{
					this.OnSupervisedChanging(value);
					this.SendPropertyChanging();
					this._Supervised = value;
					this.SendPropertyChanged("Supervised");
					this.OnSupervisedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Chiefed", DbType="Bit")]
		public System.Nullable<bool> Chiefed
		{
			get
			{
				return this._Chiefed;
			}
			set
			{
				if ((this._Chiefed != value))
				{
					this.OnChiefedChanging(value);
					this.SendPropertyChanging();
					this._Chiefed = value;
					this.SendPropertyChanged("Chiefed");
					this.OnChiefedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgriCompStatus", DbType="Bit NOT NULL")]
		public bool AgriCompStatus
		{
			get
			{
				return this._AgriCompStatus;
			}
			set
			{
				if ((this._AgriCompStatus != value))
				{
					this.OnAgriCompStatusChanging(value);
					this.SendPropertyChanging();
					this._AgriCompStatus = value;
					this.SendPropertyChanged("AgriCompStatus");
					this.OnAgriCompStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_COMP_CROP", Storage="_COMP_CROPs", ThisKey="IDnumber", OtherKey="IDnumber")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_COMP_FIELD", Storage="_COMP_FIELDs", ThisKey="IDnumber", OtherKey="IDnumber")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_COMP_TREE", Storage="_COMP_TREEs", ThisKey="IDnumber", OtherKey="IDnumber")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_FURTHER_INFO", Storage="_FURTHER_INFOs", ThisKey="IDnumber", OtherKey="IDnumber")]
		public EntitySet<FURTHER_INFO> FURTHER_INFOs
		{
			get
			{
				return this._FURTHER_INFOs;
			}
			set
			{
				this._FURTHER_INFOs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HHCLAIMER_GPS_STATUS", Storage="_GPS_STATUS", ThisKey="IDnumber", OtherKey="IDNumber")]
		public EntitySet<GPS_STATUS> GPS_STATUS
		{
			get
			{
				return this._GPS_STATUS;
			}
			set
			{
				this._GPS_STATUS.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HOUSEHOLD_HHCLAIMER", Storage="_HOUSEHOLD", ThisKey="HHNumber", OtherKey="HHNumber", IsForeignKey=true)]
		public HOUSEHOLD HOUSEHOLD
		{
			get
			{
				return this._HOUSEHOLD.Entity;
			}
			set
			{
				HOUSEHOLD previousValue = this._HOUSEHOLD.Entity;
				if (((previousValue != value) 
							|| (this._HOUSEHOLD.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._HOUSEHOLD.Entity = null;
						previousValue.HHCLAIMERs.Remove(this);
					}
					this._HOUSEHOLD.Entity = value;
					if ((value != null))
					{
						value.HHCLAIMERs.Add(this);
						this._HHNumber = value.HHNumber;
					}
					else
					{
						this._HHNumber = default(string);
					}
					this.SendPropertyChanged("HOUSEHOLD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="INTERVIEWER_HHCLAIMER", Storage="_INTERVIEWER1", ThisKey="Interviewer", OtherKey="Name", IsForeignKey=true)]
		public INTERVIEWER INTERVIEWER1
		{
			get
			{
				return this._INTERVIEWER1.Entity;
			}
			set
			{
				INTERVIEWER previousValue = this._INTERVIEWER1.Entity;
				if (((previousValue != value) 
							|| (this._INTERVIEWER1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._INTERVIEWER1.Entity = null;
						previousValue.HHCLAIMERs.Remove(this);
					}
					this._INTERVIEWER1.Entity = value;
					if ((value != null))
					{
						value.HHCLAIMERs.Add(this);
						this._Interviewer = value.Name;
					}
					else
					{
						this._Interviewer = default(string);
					}
					this.SendPropertyChanged("INTERVIEWER1");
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
			entity.HHCLAIMER = this;
		}
		
		private void detach_COMP_CROPs(COMP_CROP entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = null;
		}
		
		private void attach_COMP_FIELDs(COMP_FIELD entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = this;
		}
		
		private void detach_COMP_FIELDs(COMP_FIELD entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = null;
		}
		
		private void attach_COMP_TREEs(COMP_TREE entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = this;
		}
		
		private void detach_COMP_TREEs(COMP_TREE entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = null;
		}
		
		private void attach_FURTHER_INFOs(FURTHER_INFO entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = this;
		}
		
		private void detach_FURTHER_INFOs(FURTHER_INFO entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = null;
		}
		
		private void attach_GPS_STATUS(GPS_STATUS entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = this;
		}
		
		private void detach_GPS_STATUS(GPS_STATUS entity)
		{
			this.SendPropertyChanging();
			entity.HHCLAIMER = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.HOUSEHOLD")]
	public partial class HOUSEHOLD : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _HHNumber;
		
		private string _Village;
		
		private string _HHhead;
		
		private System.Nullable<System.DateTime> _InterviewDate;
		
		private string _PhotoPath;
		
		private EntitySet<HHCLAIMER> _HHCLAIMERs;
		
		private EntityRef<VILLAGE> _VILLAGE1;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnHHNumberChanging(string value);
    partial void OnHHNumberChanged();
    partial void OnVillageChanging(string value);
    partial void OnVillageChanged();
    partial void OnHHheadChanging(string value);
    partial void OnHHheadChanged();
    partial void OnInterviewDateChanging(System.Nullable<System.DateTime> value);
    partial void OnInterviewDateChanged();
    partial void OnPhotoPathChanging(string value);
    partial void OnPhotoPathChanged();
    #endregion
		public HOUSEHOLD()
		{
			this._HHCLAIMERs = new EntitySet<HHCLAIMER>(new Action<HHCLAIMER>(this.attach_HHCLAIMERs), new Action<HHCLAIMER>(this.detach_HHCLAIMERs));
			this._VILLAGE1 = default(EntityRef<VILLAGE>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HHNumber", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string HHNumber
		{
			get
			{
				return this._HHNumber;
			}
			set
			{
				if ((this._HHNumber != value))
				{
					this.OnHHNumberChanging(value);
					this.SendPropertyChanging();
					this._HHNumber = value;
					this.SendPropertyChanged("HHNumber");
					this.OnHHNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Village", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Village
		{
			get
			{
				return this._Village;
			}
			set
			{
				if ((this._Village != value))
				{
					if (this._VILLAGE1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnVillageChanging(value);
					this.SendPropertyChanging();
					this._Village = value;
					this.SendPropertyChanged("Village");
					this.OnVillageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HHhead", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string HHhead
		{
			get
			{
				return this._HHhead;
			}
			set
			{
				if ((this._HHhead != value))
				{
					this.OnHHheadChanging(value);
					this.SendPropertyChanging();
					this._HHhead = value;
					this.SendPropertyChanged("HHhead");
					this.OnHHheadChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InterviewDate", DbType="Date")]
		public System.Nullable<System.DateTime> InterviewDate
		{
			get
			{
				return this._InterviewDate;
			}
			set
			{
				if ((this._InterviewDate != value))
				{
					this.OnInterviewDateChanging(value);
					this.SendPropertyChanging();
					this._InterviewDate = value;
					this.SendPropertyChanged("InterviewDate");
					this.OnInterviewDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhotoPath", DbType="VarChar(50)")]
		public string PhotoPath
		{
			get
			{
				return this._PhotoPath;
			}
			set
			{
				if ((this._PhotoPath != value))
				{
					this.OnPhotoPathChanging(value);
					this.SendPropertyChanging();
					this._PhotoPath = value;
					this.SendPropertyChanged("PhotoPath");
					this.OnPhotoPathChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="HOUSEHOLD_HHCLAIMER", Storage="_HHCLAIMERs", ThisKey="HHNumber", OtherKey="HHNumber")]
		public EntitySet<HHCLAIMER> HHCLAIMERs
		{
			get
			{
				return this._HHCLAIMERs;
			}
			set
			{
				this._HHCLAIMERs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VILLAGE_HOUSEHOLD", Storage="_VILLAGE1", ThisKey="Village", OtherKey="Name", IsForeignKey=true)]
		public VILLAGE VILLAGE1
		{
			get
			{
				return this._VILLAGE1.Entity;
			}
			set
			{
				VILLAGE previousValue = this._VILLAGE1.Entity;
				if (((previousValue != value) 
							|| (this._VILLAGE1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._VILLAGE1.Entity = null;
						previousValue.HOUSEHOLDs.Remove(this);
					}
					this._VILLAGE1.Entity = value;
					if ((value != null))
					{
						value.HOUSEHOLDs.Add(this);
						this._Village = value.Name;
					}
					else
					{
						this._Village = default(string);
					}
					this.SendPropertyChanged("VILLAGE1");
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
		
		private void attach_HHCLAIMERs(HHCLAIMER entity)
		{
			this.SendPropertyChanging();
			entity.HOUSEHOLD = this;
		}
		
		private void detach_HHCLAIMERs(HHCLAIMER entity)
		{
			this.SendPropertyChanging();
			entity.HOUSEHOLD = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.INTERVIEWERS")]
	public partial class INTERVIEWER : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Name;
		
		private EntitySet<HHCLAIMER> _HHCLAIMERs;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    #endregion
		public INTERVIEWER()
		{
			this._HHCLAIMERs = new EntitySet<HHCLAIMER>(new Action<HHCLAIMER>(this.attach_HHCLAIMERs), new Action<HHCLAIMER>(this.detach_HHCLAIMERs));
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="INTERVIEWER_HHCLAIMER", Storage="_HHCLAIMERs", ThisKey="Name", OtherKey="Interviewer")]
		public EntitySet<HHCLAIMER> HHCLAIMERs
		{
			get
			{
				return this._HHCLAIMERs;
			}
			set
			{
				this._HHCLAIMERs.Assign(value);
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
		
		private void attach_HHCLAIMERs(HHCLAIMER entity)
		{
			this.SendPropertyChanging();
			entity.INTERVIEWER1 = this;
		}
		
		private void detach_HHCLAIMERs(HHCLAIMER entity)
		{
			this.SendPropertyChanging();
			entity.INTERVIEWER1 = null;
		}
	}
}
#pragma warning restore 1591
