/*
 * Singleton that reads a model's build XML into ModelBuildData and caches the result by robot
 * name. ParseConfig loads the file named after the robot id from the robot's anim folder and turns
 * each Anim element, in document order, into one step. It starts a new stage whenever the pic
 * attribute switches to a picture not seen before. GetModelBuildData only reads the cache, so it
 * returns null until ParseConfig has succeeded for that name, and CleanUp empties the cache.
 */
using System.IO;
using Game.Resource;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 模型搭建数据管理器
    /// </summary>
    public class ModelBuildDataManager : SingletonObject<ModelBuildDataManager>
    {
        private readonly Dictionary<string, ModelBuildData> Pool = new Dictionary<string, ModelBuildData>();

        public override void CleanUp()
        {
            Pool.Clear();
        }

        private static string GetXmlPath(string robotName, string xmlName)
        {
            var directory = ResourcesEx.GetDefaultRobotPathForName(robotName) + "/anim";
            // Creating the folder means a first lookup leaves an empty anim directory; the missing
            // file then makes LoadConfig return null.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            return directory + "/"+ xmlName + ".xml";
        }

        public ModelBuildData GetModelBuildData(string robotName)
        {
            ModelBuildData data;
            Pool.TryGetValue(robotName, out data);
            return data;
        }

        public ModelBuildData ParseConfig(string robotName, string robotId)
        {
            ModelBuildData buildData;
            // The cache is keyed by name alone, so a later call with another id for the same robot
            // returns the earlier data.
            if (Pool.TryGetValue(robotName, out buildData))
            {
                return buildData;
            }

            var xmlDoc = LoadConfig(robotName, robotId);
            if (xmlDoc == null)
            {
                Debug.LogError(string.Format("加载模型搭建配置失败：{0}", robotName));
                return null;
            }

            buildData = new ModelBuildData();
            buildData.name = robotName;
            buildData.id = robotId;

            var lastMap = string.Empty;
            var stage = 0;
            // GetElementsByTagName finds Anim elements at any depth, in document order, so i is
            // both the step index and the step's position in steps.
            var nodes = xmlDoc.GetElementsByTagName("Anim");

            var count = nodes.Count;
            for (var i = 0; i < count; i++)
            {
                var node = nodes[i];
                var element = (XmlElement) node;

                var partData = ParsePartData(element);
                buildData.steps.Add(partData);
                partData.index = i;
                partData.asset = element.GetAttribute("type");
                partData.map = element.GetAttribute("pic");
                partData.parts = element.GetAttribute("parts");

                var start = element.GetAttribute("start");
                // A missing or non-numeric start or end makes int.Parse throw out of ParseConfig.
                partData.start = int.Parse(start);
                var end = element.GetAttribute("end");
                partData.end = int.Parse(end);

                // Pictures A, A, B give stages 1, 1, 2 with stageToStep {1: 0, 2: 2}; switching
                // back to A afterwards logs an error and keeps stage 2.
                if (lastMap != partData.map)
                {
                    lastMap = partData.map;
                    if (!buildData.stageTexNames.Contains(lastMap))
                    {
                        buildData.stageTexNames.Add(lastMap);
                        stage += 1;
                        buildData.stageToStep[stage] = i;
                    }
                    else
                    {
                        Debuger.LogError(string.Format("搭建配置错误：{0}-{1}", start, end));
                    }
                }
                // Assigned after the check, so the first step with a new picture already belongs
                // to the new stage.
                partData.stage = stage;

                if (element.HasAttribute("tips"))
                {
                    partData.tips = element.GetAttribute("tips");
                }

                // The type attribute doubles as the clip asset name that ModelBuildAnimation
                // loads.
                buildData.AddClipName(partData.asset);
            }

            // Cached only once parsing succeeds, so an exception leaves no partial entry.
            Pool[robotName] = buildData;
            return buildData;
        }

        private XmlDocument LoadConfig(string robotName, string robotId)
        {
            return XmlReader.Load(GetXmlPath(robotName, robotId));
        }

        #region 步骤解析

        /// <summary>
        /// Only the first child named Servo, Sensor or Shape decides the step's subtype; a step
        /// with none of these becomes a plain PartBuildData.
        /// </summary>
        private PartBuildData ParsePartData(XmlNode node)
        {
            var childNodes = node.ChildNodes;
            var nodesCount = childNodes.Count;
            for (var i = 0; i < nodesCount; i++)
            {
                var child = childNodes[i];
                var partName = child.Name;
                if (partName == BuildType.Servo.ToString())
                {
                    // GetElement returns the first child element of node with this name, which
                    // here is the child just matched.
                    var element = XmlReader.GetElement(node, partName);
                    if (element != null)
                    {
                        return ParseServo(element);
                    }
                }

                if (partName == BuildType.Sensor.ToString())
                {
                    var element = XmlReader.GetElement(node, partName);
                    if (element != null)
                    {
                        return ParseSensor(element);
                    }
                }

                if (partName == BuildType.Shape.ToString())
                {
                    var element = XmlReader.GetElement(node, partName);
                    if (element != null)
                    {
                        return ParseShape(element);
                    }
                }
            }

            return new PartBuildData();
        }

        private ServoBuildData ParseServo(XmlElement element)
        {
            var data = new ServoBuildData();
            var idString = element.GetAttribute("id");
            // As with start and end, a missing or non-numeric id throws here.
            data.id = int.Parse(idString);
            return data;
        }

        private SensorBuildData ParseSensor(XmlElement element)
        {
            var data = new SensorBuildData();
            var idString = element.GetAttribute("id");
            data.id = int.Parse(idString);
            data.name = element.GetAttribute("name");
            return data;
        }

        private ShapeBuildData ParseShape(XmlElement element)
        {
            var data = new ShapeBuildData();
            var idString = element.GetAttribute("id");
            data.id = int.Parse(idString);
            data.shape = element.GetAttribute("shape");
            return data;
        }
        #endregion

    }
}
