using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
namespace DataAccess {
	public partial class VGHGDS : DataSet {
		public partial class CCMVehicleDataTable : TypedTableBase<CCMVehicleRow> {
			private DataColumn columnTech49;
			private DataColumn columnTech50;
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public DataColumn Tech49Column {
				get {
					return this.columnTech49;
				}
			}
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public DataColumn Tech50Column {
				get {
					return this.columnTech50;
				}
			}
			
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			[Browsable(false)]
			public int Count {
				get {
					return this.Rows.Count;
				}
			}
			
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public CCMVehicleRow this[int index] {
				get {
					return ((CCMVehicleRow)(this.Rows[index]));
				}
			}

			private CCMVehicleRowChangeEventHandler CCMVehicleRowChangingEvent;

			private CCMVehicleRowChangeEventHandler CCMVehicleRowChangedEvent;

			private CCMVehicleRowChangeEventHandler CCMVehicleRowDeletingEvent;

			private CCMVehicleRowChangeEventHandler CCMVehicleRowDeletedEvent;
			
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public event CCMVehicleRowChangeEventHandler CCMVehicleRowChanging {
				add {
					this.CCMVehicleRowChangingEvent = ((CCMVehicleRowChangeEventHandler)(System.Delegate.Combine(this.CCMVehicleRowChangingEvent, value)));
				}
				remove {
					this.CCMVehicleRowChangingEvent = ((CCMVehicleRowChangeEventHandler)(System.Delegate.Remove(this.CCMVehicleRowChangingEvent, value)));
				}
			}
			
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public event CCMVehicleRowChangeEventHandler CCMVehicleRowChanged {
				add {
					this.CCMVehicleRowChangedEvent = ((CCMVehicleRowChangeEventHandler)(System.Delegate.Combine(this.CCMVehicleRowChangedEvent, value)));
				}
				remove {
					this.CCMVehicleRowChangedEvent = ((CCMVehicleRowChangeEventHandler)(System.Delegate.Remove(this.CCMVehicleRowChangedEvent, value)));
				}
			}
			
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public event CCMVehicleRowChangeEventHandler CCMVehicleRowDeleting {
				add {
					this.CCMVehicleRowDeletingEvent = ((CCMVehicleRowChangeEventHandler)(System.Delegate.Combine(this.CCMVehicleRowDeletingEvent, value)));
				}
				remove {
					this.CCMVehicleRowDeletingEvent = ((CCMVehicleRowChangeEventHandler)(System.Delegate.Remove(this.CCMVehicleRowDeletingEvent, value)));
				}
			}
			
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public event CCMVehicleRowChangeEventHandler CCMVehicleRowDeleted {
				add {
					this.CCMVehicleRowDeletedEvent = ((CCMVehicleRowChangeEventHandler)(System.Delegate.Combine(this.CCMVehicleRowDeletedEvent, value)));
				}
				remove {
					this.CCMVehicleRowDeletedEvent = ((CCMVehicleRowChangeEventHandler)(System.Delegate.Remove(this.CCMVehicleRowDeletedEvent, value)));
				}
			}
			
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public void AddCCMVehicleRow(CCMVehicleRow row) {
				this.Rows.Add(row);
			}
			
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public CCMVehicleRow AddCCMVehicleRow(string ScenarioID, int PlatformIndex, int IndexNo, string Manufacturer, string Model, string typeNo, string fleetType, string Class, string VehicleSafetyClass, string ClassId, string EPAClass, string BaselinePrice, string BaselineSales, string AnnualSalesCycle1, string AnnualSalesCycle2, string AnnualSalesCycle3, string AnnualSalesCycle4, string AnnualSalesCycle5, string AnnualSalesCycle6, string AnnualSalesCycle7, string AnnualSalesCycle8, string FE, string TailpipeCo2, string Footprint, string CurbWeight, string Cylinders, string Displacement, string Horsepower, string Seating, string TransmissionType, string Drive, string Structure, string TowingCapacity, string FuelType, string EC, string RefrigType, string RefrigLifeLeak, string TEBTechPkg1, string TEBTechPkg2, string TEBTechPkg3, string TEBTechPkg4, string TEBTechPkg5, string TEBTechPkg6, string TEBTechPkg7, string TEBTechPkg8, string TEBTechPkg9, string TEBTechPkg10, string TEBTechPkg11, string TEBTechPkg12, string TEBTechPkg13, string TEBTechPkg14, string TEBTechPkg15, string TEBTechPkg16, string TEBTechPkg17, string TEBTechPkg18, string TEBTechPkg19, string TEBTechPkg20, string TEBTechPkg21, string TEBTechPkg22, string TEBTechPkg23, string TEBTechPkg24, string TEBTechPkg25, string TEBTechPkg26, string TEBTechPkg27, string TEBTechPkg28, string TEBTechPkg29, string TEBTechPkg30, string TEBTechPkg31, string TEBTechPkg32, string TEBTechPkg33, string TEBTechPkg34, string TEBTechPkg35, string TEBTechPkg36, string TEBTechPkg37, string TEBTechPkg38, string TEBTechPkg39, string TEBTechPkg40, string TEBTechPkg41, string TEBTechPkg42, string TEBTechPkg43, string TEBTechPkg44, string TEBTechPkg45, string TEBTechPkg46, string TEBTechPkg47, string TEBTechPkg48, string TEBTechPkg49, string TEBTechPkg50, string CEBTechPkg1, string CEBTechPkg2, string CEBTechPkg3, string CEBTechPkg4, string CEBTechPkg5, string CEBTechPkg6, string CEBTechPkg7, string CEBTechPkg8, string CEBTechPkg9, string CEBTechPkg10, string CEBTechPkg11, string CEBTechPkg12, string CEBTechPkg13, string CEBTechPkg14, string CEBTechPkg15, string CEBTechPkg16, string CEBTechPkg17, string CEBTechPkg18, string CEBTechPkg19, string CEBTechPkg20, string CEBTechPkg21, string CEBTechPkg22, string CEBTechPkg23, string CEBTechPkg24, string CEBTechPkg25, string CEBTechPkg26, string CEBTechPkg27, string CEBTechPkg28, string CEBTechPkg29, string CEBTechPkg30, string CEBTechPkg31, string CEBTechPkg32, string CEBTechPkg33, string CEBTechPkg34, string CEBTechPkg35, string CEBTechPkg36, string CEBTechPkg37, string CEBTechPkg38, string CEBTechPkg39, string CEBTechPkg40, string CEBTechPkg41, string CEBTechPkg42, string CEBTechPkg43, string CEBTechPkg44, string CEBTechPkg45, string CEBTechPkg46, string CEBTechPkg47, string CEBTechPkg48, string CEBTechPkg49, string CEBTechPkg50, string OEBTechPkg1, string OEBTechPkg2, string OEBTechPkg3, string OEBTechPkg4, string OEBTechPkg5, string OEBTechPkg6, string OEBTechPkg7, string OEBTechPkg8, string OEBTechPkg9, string OEBTechPkg10, string OEBTechPkg11, string OEBTechPkg12, string OEBTechPkg13, string OEBTechPkg14, string OEBTechPkg15, string OEBTechPkg16, string OEBTechPkg17, string OEBTechPkg18, string OEBTechPkg19, string OEBTechPkg20, string OEBTechPkg21, string OEBTechPkg22, string OEBTechPkg23, string OEBTechPkg24, string OEBTechPkg25, string OEBTechPkg26, string OEBTechPkg27, string OEBTechPkg28, string OEBTechPkg29, string OEBTechPkg30, string OEBTechPkg31, string OEBTechPkg32, string OEBTechPkg33, string OEBTechPkg34, string OEBTechPkg35, string OEBTechPkg36, string OEBTechPkg37, string OEBTechPkg38, string OEBTechPkg39, string OEBTechPkg40, string OEBTechPkg41, string OEBTechPkg42, string OEBTechPkg43, string OEBTechPkg44, string OEBTechPkg45, string OEBTechPkg46, string OEBTechPkg47, string OEBTechPkg48, string OEBTechPkg49, string OEBTechPkg50, string Tech0, string Tech1, string Tech2, string Tech3, string Tech4, string Tech5, string Tech6, string Tech7, string Tech8, string Tech9, string Tech10, string Tech11, string Tech12, string Tech13, string Tech14, string Tech15, string Tech16, string Tech17, string Tech18, string Tech19, string Tech20, string Tech21, string Tech22, string Tech23, string Tech24, string Tech25, string Tech26, string Tech27, string Tech28, string Tech29, string Tech30, string Tech31, string Tech32, string Tech33, string Tech34, string Tech35, string Tech36, string Tech37, string Tech38, string Tech39, string Tech40, string Tech41, string Tech42, string Tech43, string Tech44, string Tech45, string Tech46, string Tech47, string Tech48, string Tech49, string Tech50) {
				CCMVehicleRow rowCCMVehicleRow = ((CCMVehicleRow)(this.NewRow()));
				object[] columnValuesArray = new object[] {
						null,
						ScenarioID,
						PlatformIndex,
						IndexNo,
						Manufacturer,
						Model,
						typeNo,
						fleetType,
						Class,
						VehicleSafetyClass,
						ClassId,
						EPAClass,
						BaselinePrice,
						BaselineSales,
						AnnualSalesCycle1,
						AnnualSalesCycle2,
						AnnualSalesCycle3,
						AnnualSalesCycle4,
						AnnualSalesCycle5,
						AnnualSalesCycle6,
						AnnualSalesCycle7,
						AnnualSalesCycle8,
						FE,
						TailpipeCo2,
						Footprint,
						CurbWeight,
						Cylinders,
						Displacement,
						Horsepower,
						Seating,
						TransmissionType,
						Drive,
						Structure,
						TowingCapacity,
						FuelType,
						EC,
						RefrigType,
						RefrigLifeLeak,
						TEBTechPkg1,
						TEBTechPkg2,
						TEBTechPkg3,
						TEBTechPkg4,
						TEBTechPkg5,
						TEBTechPkg6,
						TEBTechPkg7,
						TEBTechPkg8,
						TEBTechPkg9,
						TEBTechPkg10,
						TEBTechPkg11,
						TEBTechPkg12,
						TEBTechPkg13,
						TEBTechPkg14,
						TEBTechPkg15,
						TEBTechPkg16,
						TEBTechPkg17,
						TEBTechPkg18,
						TEBTechPkg19,
						TEBTechPkg20,
						TEBTechPkg21,
						TEBTechPkg22,
						TEBTechPkg23,
						TEBTechPkg24,
						TEBTechPkg25,
						TEBTechPkg26,
						TEBTechPkg27,
						TEBTechPkg28,
						TEBTechPkg29,
						TEBTechPkg30,
						TEBTechPkg31,
						TEBTechPkg32,
						TEBTechPkg33,
						TEBTechPkg34,
						TEBTechPkg35,
						TEBTechPkg36,
						TEBTechPkg37,
						TEBTechPkg38,
						TEBTechPkg39,
						TEBTechPkg40,
						TEBTechPkg41,
						TEBTechPkg42,
						TEBTechPkg43,
						TEBTechPkg44,
						TEBTechPkg45,
						TEBTechPkg46,
						TEBTechPkg47,
						TEBTechPkg48,
						TEBTechPkg49,
						TEBTechPkg50,
						CEBTechPkg1,
						CEBTechPkg2,
						CEBTechPkg3,
						CEBTechPkg4,
						CEBTechPkg5,
						CEBTechPkg6,
						CEBTechPkg7,
						CEBTechPkg8,
						CEBTechPkg9,
						CEBTechPkg10,
						CEBTechPkg11,
						CEBTechPkg12,
						CEBTechPkg13,
						CEBTechPkg14,
						CEBTechPkg15,
						CEBTechPkg16,
						CEBTechPkg17,
						CEBTechPkg18,
						CEBTechPkg19,
						CEBTechPkg20,
						CEBTechPkg21,
						CEBTechPkg22,
						CEBTechPkg23,
						CEBTechPkg24,
						CEBTechPkg25,
						CEBTechPkg26,
						CEBTechPkg27,
						CEBTechPkg28,
						CEBTechPkg29,
						CEBTechPkg30,
						CEBTechPkg31,
						CEBTechPkg32,
						CEBTechPkg33,
						CEBTechPkg34,
						CEBTechPkg35,
						CEBTechPkg36,
						CEBTechPkg37,
						CEBTechPkg38,
						CEBTechPkg39,
						CEBTechPkg40,
						CEBTechPkg41,
						CEBTechPkg42,
						CEBTechPkg43,
						CEBTechPkg44,
						CEBTechPkg45,
						CEBTechPkg46,
						CEBTechPkg47,
						CEBTechPkg48,
						CEBTechPkg49,
						CEBTechPkg50,
						OEBTechPkg1,
						OEBTechPkg2,
						OEBTechPkg3,
						OEBTechPkg4,
						OEBTechPkg5,
						OEBTechPkg6,
						OEBTechPkg7,
						OEBTechPkg8,
						OEBTechPkg9,
						OEBTechPkg10,
						OEBTechPkg11,
						OEBTechPkg12,
						OEBTechPkg13,
						OEBTechPkg14,
						OEBTechPkg15,
						OEBTechPkg16,
						OEBTechPkg17,
						OEBTechPkg18,
						OEBTechPkg19,
						OEBTechPkg20,
						OEBTechPkg21,
						OEBTechPkg22,
						OEBTechPkg23,
						OEBTechPkg24,
						OEBTechPkg25,
						OEBTechPkg26,
						OEBTechPkg27,
						OEBTechPkg28,
						OEBTechPkg29,
						OEBTechPkg30,
						OEBTechPkg31,
						OEBTechPkg32,
						OEBTechPkg33,
						OEBTechPkg34,
						OEBTechPkg35,
						OEBTechPkg36,
						OEBTechPkg37,
						OEBTechPkg38,
						OEBTechPkg39,
						OEBTechPkg40,
						OEBTechPkg41,
						OEBTechPkg42,
						OEBTechPkg43,
						OEBTechPkg44,
						OEBTechPkg45,
						OEBTechPkg46,
						OEBTechPkg47,
						OEBTechPkg48,
						OEBTechPkg49,
						OEBTechPkg50,
						Tech0,
						Tech1,
						Tech2,
						Tech3,
						Tech4,
						Tech5,
						Tech6,
						Tech7,
						Tech8,
						Tech9,
						Tech10,
						Tech11,
						Tech12,
						Tech13,
						Tech14,
						Tech15,
						Tech16,
						Tech17,
						Tech18,
						Tech19,
						Tech20,
						Tech21,
						Tech22,
						Tech23,
						Tech24,
						Tech25,
						Tech26,
						Tech27,
						Tech28,
						Tech29,
						Tech30,
						Tech31,
						Tech32,
						Tech33,
						Tech34,
						Tech35,
						Tech36,
						Tech37,
						Tech38,
						Tech39,
						Tech40,
						Tech41,
						Tech42,
						Tech43,
						Tech44,
						Tech45,
						Tech46,
						Tech47,
						Tech48,
						Tech49,
						Tech50};
				rowCCMVehicleRow.ItemArray = columnValuesArray;
				this.Rows.Add(rowCCMVehicleRow);
				return rowCCMVehicleRow;
			}
			
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public CCMVehicleRow FindByID(int ID) {
				return ((CCMVehicleRow)(this.Rows.Find(new object[] {
							ID})));
			}
			
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			public override DataTable Clone() {
				CCMVehicleDataTable cln = ((CCMVehicleDataTable)(base.Clone()));
				cln.InitVars();
				return cln;
			}
			
			[System.Diagnostics.DebuggerNonUserCodeAttribute()]
			[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			protected override DataTable CreateInstance() {
				return new CCMVehicleDataTable();
			}
		}
	}
}
