/*
 * Exercises the Framework's parameters, settings files and measurement engine directly, with no
 * UI. TestModel holds one numeric parameter tied to a jitter-module SCPI command, and TestState
 * only signals when the engine starts it. The two tests that build a TestModel give it different
 * names, and the engine test clears the engine when it is done.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Framework;
using Framework.Param;
using Xunit;

namespace Tests
{
    [Collection("Program")]
    public class FrameworkTests
    {
        class TestModel : ModelBase
        {
            public TestModel(string name) : base(true, SyncType.Off, name)
            {
                // As the first test shows, 12.5 is accepted and written with two decimals, and 200
                // is refused.
                var freq = new ParamNum("Freq", 10, 100, 0, 2, 0.01);
                freq.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.JITTER, ":SOUR:JITT:SJ:FREQ");
                Add(freq);
            }
        }

        class TestState : StateBase
        {
            public readonly ManualResetEvent Started = new ManualResetEvent(false);
            /// <summary>
            /// Meas.Start finds the state by this name.
            /// </summary>
            public TestState() : base(Meas.State.S_Idle, "Meas_Test") { }
            /// <summary>
            /// Sets the event so the test thread can wait for the engine; the other overrides do
            /// nothing.
            /// </summary>
            public override void Start() { Started.Set(); }
            public override void Stop() { }
            public override void Unlink() { }
            public override void WaitingTimer() { }
            public override void SettlingTimer() { }
            public override void GaitingTimer() { }
            public override void FourthTimer() { }
            public override void FifthTimer() { }
            public override void CustomEvent() { }
        }

        [Fact]
        public void NumericParameterWritesItsSetAndQueryCommands()
        {
            var p = new TestModel("FrameworkParamModel").GetParam("Freq");
            // SetText returns "" on success and a message when the value is refused.
            Assert.Equal("", p.SetText("12.5"));
            Assert.Equal(":SOUR:JITT:SJ:FREQ 12.50", p.GetScpiCommand());
            Assert.Equal(":SOUR:JITT:SJ:FREQ?", p.GetScpiQueryCommand());
            Assert.NotEqual("", p.SetText("200"));
        }

        [Fact]
        public void ListParameterPassesEachItemThroughItsArgumentFormatter()
        {
            var list = new ParamList("Rates");
            list.AddElementString("Rate", true, "", 16);
            list.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.PPG, ":OUTP:DATA:BITR");
            list.AddItem("8G");
            list.AddItem("16G");
            // The formatter is set after the items are added and is still applied to both, so
            // formatting happens when the command list is built.
            list.SetScpiSetCommandArgFormat(s => "\"" + s + "\"");
            Assert.Equal(new List<string> { ":OUTP:DATA:BITR \"8G\"", ":OUTP:DATA:BITR \"16G\"" }, list.GetScpiCommandList());
        }

        [Fact]
        public void SavedSettingsLoadBackIntoTheModel()
        {
            var model = new TestModel("FrameworkTestModel");
            // GetTempFileName creates the empty file that Save then writes.
            string file = Path.GetTempFileName();
            Assert.Equal("", model.GetParam("Freq").SetText("42.5"));
            Assert.True(Models.Save(file));
            model.GetParam("Freq").SetText("1");
            Assert.True(Models.Load(file));
            Assert.Equal(42.5, ((ParamNum)model.GetParam("Freq")).GetValue());
            // Load returns false for a file whose root element differs from what Save writes.
            File.WriteAllText(file, "<Other><FrameworkTestModel/></Other>");
            Assert.False(Models.Load(file));
        }

        [Fact]
        public void MeasQueuesStartToTheRegisteredState()
        {
            var state = new TestState();
            Meas.Add(state);
            // The state is enabled before it is started.
            Meas.SetMeasEnable("Meas_Test", true);
            Meas.Start("Meas_Test");
            // Start only queues the state, which runs on another thread, so the test waits up to 5
            // s for the event.
            Assert.True(state.Started.WaitOne(5000));
            // An unregistered name raises KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => Meas.Start("Meas_Unknown"));
            Meas.Clear();
        }
    }
}
