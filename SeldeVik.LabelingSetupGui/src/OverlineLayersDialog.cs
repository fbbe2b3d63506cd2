using System;
using System.Collections.Generic;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// The check list of OverlineFeatureClassesDialog, fed with the main screen's rows of line
    /// layers instead of a list of feature classes. Each node's Tag is its ILayer; the entry of
    /// overlineFeatureLayerIndexes at the same position is the index of the layer's feature class
    /// that is offered. A node without an entry (or with a negative one) offers every feature
    /// class of its layer, or the layer's default feature class when it has none.
    /// </summary>
    public class OverlineLayersDialog : OverlineFeatureClassesDialog
    {
        public OverlineLayersDialog(List<TreeGridNode> linearLayerNodes, List<int> overlineFeatureLayerIndexes, IFeatureClassIdentifiers selectedFeatureClasses)
            : base(GetLinearFeatureClasses(linearLayerNodes, overlineFeatureLayerIndexes), selectedFeatureClasses)
        {
        }

        private static IFeatureClassIdentifiers GetLinearFeatureClasses(List<TreeGridNode> linearLayerNodes, List<int> overlineFeatureLayerIndexes)
        {
            FeatureClassIdentifiers linearFeatureClasses = new FeatureClassIdentifiers();
            for (int i = 0; i < linearLayerNodes.Count; i++)
            {
                ILayer layer = (ILayer)linearLayerNodes[i].Tag;
                int index = (overlineFeatureLayerIndexes != null && i < overlineFeatureLayerIndexes.Count) ? overlineFeatureLayerIndexes[i] : -1;
                if (index >= 0)
                {
                    linearFeatureClasses.Add(layer.Name, layer.FeatureClasses.GetByIndex(index).Name);
                }
                else if (layer.FeatureClasses.Count == 0)
                {
                    linearFeatureClasses.Add(layer.Name, layer.DefaultFeatureClass.Name);
                }
                else
                {
                    for (int j = 0; j < layer.FeatureClasses.Count; j++)
                    {
                        linearFeatureClasses.Add(layer.Name, layer.FeatureClasses.GetByIndex(j).Name);
                    }
                }
            }
            return linearFeatureClasses;
        }
    }
}
