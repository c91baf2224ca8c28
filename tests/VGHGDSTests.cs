/*
 * Exercises the typed dataset VGHGDS with xUnit facts covering its table set and column layout,
 * adding rows and finding them by key, parent lookups through relations, and cloning. Vehicle and
 * CCMVehicle rows are added through a reflection helper that calls the generated add method with
 * named arguments. Scenario and VehicleType rows are built by setting one column. Each fact builds
 * its own dataset, so the tests share no state.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using DataAccess;
using Xunit;

namespace Tests
{
    public class VGHGDSTests
    {
        // AddVehicleRow / AddCCMVehicleRow take 238 arguments: call them by parameter name, the rest default.
        private static T AddRow<T>(DataTable table, string method, params object[] namesAndValues)
        {
            // Picks the overload taking more than one parameter, the one that takes column values
            // rather than a finished row. Single throws if zero or several overloads match.
            MethodInfo m = table.GetType().GetMethods().Single(x => x.Name == method && x.GetParameters().Length > 1);
            ParameterInfo[] ps = m.GetParameters();
            // Every int parameter starts at 0 and every other parameter at null, so only the named
            // ones need values.
            object[] args = ps.Select(p => p.ParameterType == typeof(int) ? (object)0 : null).ToArray();
            // Arguments come as name, value pairs. An unknown name makes FindIndex return -1, and
            // the array write then throws.
            for (int i = 0; i < namesAndValues.Length; i += 2)
                args[Array.FindIndex(ps, p => p.Name == (string)namesAndValues[i])] = namesAndValues[i + 1];
            // Exceptions raised inside the add method reach the caller wrapped in
            // TargetInvocationException.
            return (T)m.Invoke(table, args);
        }

        private static VGHGDS.ScenarioRow AddScenario(VGHGDS ds, string id)
        {
            // Only the key column is set. The cast relies on the typed table creating its own row
            // class.
            VGHGDS.ScenarioRow row = (VGHGDS.ScenarioRow)ds.Scenario.NewRow();
            row["ID"] = id;
            ds.Scenario.Rows.Add(row);
            return row;
        }

        private static VGHGDS.VehicleTypeRow AddVehicleType(VGHGDS ds, string typeNo)
        {
            VGHGDS.VehicleTypeRow row = (VGHGDS.VehicleTypeRow)ds.VehicleType.NewRow();
            row["typeNo"] = typeNo;
            ds.VehicleType.Rows.Add(row);
            return row;
        }

        [Fact]
        public void NewDataSetHoldsEveryTableWithVehicleColumnsInOrder()
        {
            VGHGDS ds = new VGHGDS();
            string[] names = { "Vehicle", "Platform", "CCMVehicle", "Scenario", "Economics", "Target", "VehicleUse",
                "Refrigerant", "Fuel", "VehicleType", "Manufacturer", "FleetProtection", "Logit", "TechPack",
                "TechList", "CycleResult", "Convergence" };
            foreach (string name in names)
                Assert.True(ds.Tables.Contains(name), name);
            // Comparing the count with the 17 names also rules out any extra table.
            Assert.Equal(names.Length, ds.Tables.Count);
            Assert.Same(ds.Tables["TechPack"], ds.TechPack);
            Assert.Equal(188, ds.Platform.Columns.Count);
            foreach (DataTable t in new DataTable[] { ds.Vehicle, ds.CCMVehicle })
            {
                // Vehicle and CCMVehicle must share this exact layout: width, key position and
                // sample column names at fixed indexes.
                Assert.Equal(239, t.Columns.Count);
                Assert.Equal("ID", t.Columns[0].ColumnName);
                Assert.Equal("IndexNo", t.Columns[3].ColumnName);
                Assert.Equal("TailpipeCo2", t.Columns[23].ColumnName);
                Assert.Equal("Tech50", t.Columns[238].ColumnName);
                Assert.Equal("ID", t.PrimaryKey.Single().ColumnName);
            }
        }

        [Fact]
        public void AddedRowsAreFoundByIdAndReachTheirParents()
        {
            VGHGDS ds = new VGHGDS();
            VGHGDS.ScenarioRow scenario = AddScenario(ds, "1");
            VGHGDS.VehicleTypeRow type = AddVehicleType(ds, "3");
            VGHGDS.VehicleRow v = AddRow<VGHGDS.VehicleRow>(ds.Vehicle, "AddVehicleRow",
                "parentScenarioRowByScenario_Vehicle", scenario, "IndexNo", 101,
                "parentVehicleTypeRowByFK_VehicleType_Vehicle", type, "Manufacturer", "M1");
            VGHGDS.CCMVehicleRow c = AddRow<VGHGDS.CCMVehicleRow>(ds.CCMVehicle, "AddCCMVehicleRow",
                "ScenarioID", "1", "IndexNo", 101, "Manufacturer", "M1");

            // ID was never passed, yet it reads as an int that FindByID resolves, so the table
            // fills it on add.
            Assert.Same(v, ds.Vehicle.FindByID((int)v["ID"]));
            Assert.Same(c, ds.CCMVehicle.FindByID((int)c["ID"]));
            // Passing parent rows fills ScenarioID and typeNo from those parents' keys.
            Assert.Equal("1", v["ScenarioID"]);
            Assert.Equal("3", v["typeNo"]);
            Assert.Same(scenario, v.ScenarioRow);
            Assert.Same(type, v.VehicleTypeRow);
        }

        [Fact]
        public void VehicleRowMayComeBeforeItsScenario()
        {
            VGHGDS ds = new VGHGDS();
            // Adding with no parents succeeds, so the relations do not reject a child whose parent
            // is absent.
            VGHGDS.VehicleRow v = AddRow<VGHGDS.VehicleRow>(ds.Vehicle, "AddVehicleRow", "IndexNo", 7);
            v["ScenarioID"] = "2";
            v["typeNo"] = "1";
            Assert.Null(v.ScenarioRow);

            VGHGDS.ScenarioRow scenario = AddScenario(ds, "2");
            VGHGDS.VehicleTypeRow type = AddVehicleType(ds, "1");
            // The parent is resolved when the property is read, so parents added later are found
            // without touching the child.
            Assert.Same(scenario, v.ScenarioRow);
            Assert.Same(type, v.VehicleTypeRow);
        }

        [Fact]
        public void CloneKeepsWorkingTypedTables()
        {
            VGHGDS ds = new VGHGDS();
            AddRow<VGHGDS.VehicleRow>(ds.Vehicle, "AddVehicleRow", "IndexNo", 1);
            // Clone copies the schema only; the assert below checks that the earlier row is not
            // carried over.
            VGHGDS clone = (VGHGDS)ds.Clone();

            Assert.Equal(0, clone.Vehicle.Rows.Count);
            // The typed properties of the clone must point at the clone's own tables, not the
            // source's.
            Assert.Same(clone.Tables["Vehicle"], clone.Vehicle);
            Assert.Same(clone.Tables["Scenario"], clone.Scenario);
            Assert.Equal(239, clone.CCMVehicle.Columns.Count);
            VGHGDS.ScenarioRow scenario = AddScenario(clone, "5");
            VGHGDS.VehicleRow v = AddRow<VGHGDS.VehicleRow>(clone.Vehicle, "AddVehicleRow",
                "parentScenarioRowByScenario_Vehicle", scenario, "IndexNo", 1);
            VGHGDS.CCMVehicleRow c = AddRow<VGHGDS.CCMVehicleRow>(clone.CCMVehicle, "AddCCMVehicleRow", "IndexNo", 1);
            Assert.Same(v, clone.Vehicle.FindByID((int)v["ID"]));
            Assert.Same(c, clone.CCMVehicle.FindByID((int)c["ID"]));
            Assert.Same(scenario, v.ScenarioRow);
            // The filter selects by the parent key copied in on add, and the result casts to the
            // typed row array.
            Assert.Same(v, ((VGHGDS.VehicleRow[])clone.Vehicle.Select("ScenarioID = '5'"))[0]);
        }
    }
}
