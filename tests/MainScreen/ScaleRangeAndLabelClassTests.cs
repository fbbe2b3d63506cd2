using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui;
using SeldeVik.LabelingSetupGui.Interfaces;
using Xunit;

namespace Program.Tests.MainScreen
{
    // The Scale Range button and the label class group (add, delete, rename) of the main screen,
    // with the helpers of the main screen tests.
    public partial class LabelingSetupDialogTests
    {
        static Action Press(Form f, string button)
        {
            return () => Find<Button>(f, button).PerformClick();
        }

        [Fact]
        public void ScaleRangeReachesTheLabelClasses()
        {
            LabelingSetup setup = Setup();
            IFeatureClasses roads = setup.Layers.GetByIndex(0).FeatureClasses;
            ILabelClass highwayName = roads.GetByIndex(0).LabelClasses.GetByIndex(0);
            highwayName.LabelInScaleRange.MinScale = 1000;
            highwayName.LabelInScaleRange.Applied = 1;
            var shown = new List<string>();
            LabelingSetupDialog f = Open(setup);
            Select(f, "Roads");

            Modal(Press(f, "btnScaleRange"), On<ScaleRangeDialog>(d =>
            {
                shown.Add(Find<TextBox>(d, "tbMinScale").Text);
                shown.Add(Find<TextBox>(d, "tbMaxScale").Text);
                Find<TextBox>(d, "tbMaxScale").Text = "50000";
                Ok(d);
            }));
            ScaleRange highway = highwayName.LabelInScaleRange;
            ScaleRange street = roads.GetByIndex(1).LabelClasses.GetByIndex(0).LabelInScaleRange;
            Assert.Equal(new[] { "undefined", "10000000000" }, shown);
            Assert.Equal(new[] { 1000.0, 50000, 0, 50000 }, new[] { highway, street }.SelectMany(r => new[] { r.MinScale, r.MaxScale }));
            Assert.Equal(new[] { 1, 0 }, new[] { highway.Applied, street.Applied });
            Assert.Equal("0.00-50000.00", Node(f, "Street name").Cells[LabelingSetupDialog.CN_LABEL_IN_SCALE_RANGE].ToolTipText);
        }
    }
}
