/*
 * Loads, caches, writes and deletes robot model configs stored as XML. A full name splits at its
 * last underscore into a name and a type, which together choose the file path. ParseConfig fills a
 * ModelData from the file and keeps it in Pool under the full name; a numeric Level element
 * selects the newer part layout, otherwise the legacy one is read. CreateConfig builds a config
 * from a robot's motherboard servo and motor lists, caches it and saves it as XML in a form both
 * part readers accept.
 */
using System;
using System.Collections.Generic;
using Game.Resource;
using UnityEngine;

namespace Model
{
    /// <summary>
    /// 管理模型配置数据：负责 XML 的读写。
    /// </summary>
    public class ModelDataManager : SingletonObject<ModelDataManager>
    {
        /// <summary>
        /// Parsed or created configs keyed by full name; CleanUp empties it, and GetModelData reads
        /// only from it.
        /// </summary>
        readonly Dictionary<string, ModelData> Pool = new Dictionary<string, ModelData>();

        /// <summary>
        /// Keeps the part before the last underscore: "a_b_c" gives "a_b". With no underscore the
        /// whole name is returned, and null or empty gives an empty string.
        /// </summary>
        public static string ToName(string fullName)
        {
            if (string.IsNullOrEmpty(fullName)) { return string.Empty; }
            int index = fullName.LastIndexOf("_", StringComparison.Ordinal);
            if (index < 0) { return fullName; }
            return fullName.Substring(0, index);
        }

        /// <summary>
        /// Keeps the part after the last underscore: for "a_b_c" the index is 3, length is 2 and
        /// Substring(4, 1) gives "c". A name without an underscore comes back whole, the same as
        /// from ToName.
        /// </summary>
        public static string ToType(string fullName)
        {
            if (string.IsNullOrEmpty(fullName)) { return string.Empty; }
            int index = fullName.LastIndexOf("_", StringComparison.Ordinal);
            if (index < 0) { return fullName; }
            int length = fullName.Length - index;
            return fullName.Substring(index + 1, length - 1);
        }

        /// <summary>
        /// The folder is created if missing, so even a load or delete call leaves it behind; the
        /// file is xmlName plus ".xml" inside that folder.
        /// </summary>
        static string GetXmlPath(string type, string xmlName)
        {
            string path = ResourcesEx.GetRobotPathForName(type, xmlName);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            return path + "/" + xmlName + ".xml";
        }

        static Vector3 StringToVector(string vectorString)
        {
            if (string.IsNullOrEmpty(vectorString))
            {
                return Vector3.zero;
            }
            // "(1, 2, 3)" splits into "", "1", " 2", " 3", "", so columns 1 to 3 hold the values;
            // float.Parse accepts the leading spaces, but a non-numeric value throws instead of
            // falling back to zero.
            string[] colums = vectorString.Split('(', ',', ')');
            //任意地方错误则返回初始值
            if (colums.Length < 4) { return Vector3.zero; }
            Vector3 v = new Vector3(
                float.Parse(colums[1]),
                 float.Parse(colums[2]),
                  float.Parse(colums[3]));
            return v;
        }

        /// <summary>
        /// Expects the "(r, g, b, a)" form that ColorToString writes; the four channels are in
        /// columns 1 to 4, so a string with fewer values gives white.
        /// </summary>
        static Color StringToColor(string colorString)
        {
            if (string.IsNullOrEmpty(colorString))
            {
                return Color.white;
            }
            string[] colums = colorString.Split('(', ',', ')');
            //任意地方错误则返回初始值
            if (colums.Length < 6) { return Color.white; }
            Color color = new Color(
                float.Parse(colums[1]),
                float.Parse(colums[2]),
                float.Parse(colums[3]),
                float.Parse(colums[4]));
            return color;
        }

        static string VectorToString(Vector3 vector)
        {
            // Writes the "(x, y, z)" form that StringToVector reads back.
            return string.Format("({0}, {1}, {2})", vector.x, vector.y, vector.z);
        }

        static string ColorToString(Color color)
        {
            return string.Format("({0}, {1}, {2}, {3})", color.r, color.g, color.b, color.a);
        }

        public override void CleanUp()
        {
            Pool.Clear();
        }

        public ModelData GetModelData(string fullName)
        {
            ModelData data;
            // Only looks in the cache; a name not yet parsed or created gives null, and no file is
            // read.
            Pool.TryGetValue(fullName, out data);
            return data;
        }

        public ModelData ParseConfig(string fullName)
        {
            ModelData data;
            // A cached entry is returned as is, so later changes to the file are not seen until
            // CleanUp or DeleteModelData drops it.
            if (Pool.TryGetValue(fullName, out data))
            {
                return data;
            }
            string type = ToType(fullName);
            string name = ToName(fullName);
            System.Xml.XmlDocument document = LoadConfig(type, name);
            if (document == null)
            {
                return null;
            }

            data = new ModelData();
            // The entry is cached before its fields are filled, and the rest of this method
            // completes that same instance.
            Pool[fullName] = data;

            data.name = name;
            data.id = XmlReader.GetElementInnerText(document, "RobotID");
            data.dataType = XmlReader.GetElementInnerText(document, "DataType");
            // Anim gives the build-layout transform used by BuildModel, and Model the
            // action-layout transform used by ActionModel.
            data.buildTransform = ParseTransform(document, "Anim");
            data.actionTransform = ParseTransform(document, "Model");
            string levelString = XmlReader.GetElementInnerText(document, "Level");
            int level;
            // A missing or non-numeric Level selects the legacy reader; files written by
            // CreateConfig carry Level 1 and take the newer path.
            if (!int.TryParse(levelString, out level))
            {
                //兼容旧数据格式。
                LegacyParsePartDatas(data, document);
            }
            else
            {
                data.level = level;
                ParsePartDatas(data, document);
            }
            return data;
        }

        System.Xml.XmlDocument LoadConfig(string type, string xmlName)
        {
            string path = GetXmlPath(type, xmlName);
            return XmlReader.Load(path);
        }

        DTransform ParseTransform(System.Xml.XmlDocument document, string tagName)
        {
            // A missing tag leaves all three fields at their defaults; a missing attribute gives
            // Vector3.zero for that field, scale included.
            DTransform trans = new DTransform();
            System.Xml.XmlElement element = XmlReader.GetElement(document, tagName);
            if (element == null) { return trans; }
            if (element.HasAttribute("Pos"))
            {
                string posString = element.GetAttribute("Pos");
                trans.position = StringToVector(posString);
            }
            else
            {
                trans.position = Vector3.zero;
            }
            if (element.HasAttribute("Angle"))
            {
                string posString = element.GetAttribute("Angle");
                trans.angles = StringToVector(posString);
            }
            else
            {
                trans.angles = Vector3.zero;
            }
            if (element.HasAttribute("Scale"))
            {
                string posString = element.GetAttribute("Scale");
                trans.scale = StringToVector(posString);
            }
            else
            {
                trans.scale = Vector3.zero;
            }
            return trans;
        }

        void ParsePartDatas(ModelData model, System.Xml.XmlDocument document)
        {
            // Every GO element in the document is read, wherever it sits. ParsePartData picks the
            // subtype, then the shared attributes are set on it; a missing attribute reads as an
            // empty string, which gives zero vectors and a white color.
            System.Xml.XmlNodeList parts = document.GetElementsByTagName("GO");
            for (int i = 0; i < parts.Count; i++)
            {
                System.Xml.XmlNode node = parts[i];
                System.Xml.XmlElement element = node as System.Xml.XmlElement;
                PartData data = ParsePartData(node);
                data.transform = new DTransform();

                //存储父节点
                data.parent = element.GetAttribute("parent");
                //存储零件名称
                string name = element.GetAttribute("name");
                data.name = name;
                //存储零件类型
                string type = element.GetAttribute("type");
                data.source = type;

                string t_string = element.GetAttribute("goPos");
                data.transform.position = StringToVector(t_string);
                string r_string = element.GetAttribute("goAngle");
                data.transform.angles = StringToVector(r_string);
                string s_string = element.GetAttribute("goScale");
                data.transform.scale = StringToVector(s_string);
                string color_string = element.GetAttribute("goColor");
                data.color = StringToColor(color_string);

                model.AddPart(data);
            }
        }

        void LegacyParsePartDatas(ModelData model, System.Xml.XmlDocument document)
        {
            // Parts are typed only by the type attribute: "motor" reads motorID, and every other
            // value is read as a servo from djid. int.Parse throws on a missing or non-numeric id.
            System.Xml.XmlNodeList gos = document.GetElementsByTagName("GO");
            for (int i = 0; i < gos.Count; i++)
            {
                System.Xml.XmlNode node = gos[i];
                System.Xml.XmlElement element = node as System.Xml.XmlElement;
                string type = element.GetAttribute("type");
                if (type == "motor")
                {
                    MotorData data = new MotorData();
                    string id = element.GetAttribute("motorID");
                    data.id = int.Parse(id);
                    model.AddPart(data);
                }
                else
                {
                    ServoData data = new ServoData();
                    string c_id = element.GetAttribute("djid");
                    data.id = int.Parse(c_id);
                    // Servos with an id of 0 or less are skipped; motors are kept whatever their
                    // id.
                    if (data.id <= 0)
                    {
                        continue;
                    }
                    model.AddPart(data);
                }
            }
        }

        PartData ParsePartData(System.Xml.XmlNode node)
        {
            // The first child whose name matches one of the five part types decides the subtype;
            // children with other names are passed over, and a GO with none of them becomes a
            // plain PartData.
            System.Xml.XmlNodeList parts = node.ChildNodes;
            for (int i = 0; i < parts.Count; i++)
            {
                System.Xml.XmlNode part = parts[i];
                string name = part.Name;
                if (name == PartType.MC.ToString())
                {
                    System.Xml.XmlElement element = XmlReader.GetElement(node, name);
                    if (element != null)
                    {
                        return ParseMC(element);
                    }
                }
                else if (name == PartType.Line.ToString())
                {
                    System.Xml.XmlElement element = XmlReader.GetElement(node, name);
                    if (element != null)
                    {
                        return ParseLine(element);
                    }
                }
                else if (name == PartType.Sensor.ToString())
                {
                    System.Xml.XmlElement element = XmlReader.GetElement(node, name);
                    if (element != null)
                    {
                        return ParseSensor(element);
                    }
                }
                else if (name == PartType.Servo.ToString())
                {
                    System.Xml.XmlElement element = XmlReader.GetElement(node, name);
                    if (element != null)
                    {
                        return ParseServo(element);
                    }
                }
                else if (name == PartType.Motor.ToString())
                {
                    System.Xml.XmlElement element = XmlReader.GetElement(node, name);
                    if (element != null)
                    {
                        return ParseMotor(element);
                    }
                }
            }
            return new PartData();
        }

        MCData ParseMC(System.Xml.XmlElement element)
        {
            MCData data = new MCData();
            string type = element.GetAttribute("type");
            // The type attribute is required and must be an integer, or int.Parse throws.
            data.type = int.Parse(type);
            return data;
        }

        LineData ParseLine(System.Xml.XmlElement element)
        {
            LineData data = new LineData();
            string type = element.GetAttribute("num");
            // The num text is kept as is; LineView appends it to joint names.
            data.num = type;
            return data;
        }

        SensorData ParseSensor(System.Xml.XmlElement element)
        {
            SensorData data = new SensorData();
            string id = element.GetAttribute("id");
            data.id = int.Parse(id);
            return data;
        }

        ServoData ParseServo(System.Xml.XmlElement element)
        {
            ServoData data = new ServoData();
            string turnType = element.GetAttribute("turnType");
            // turnType and id are required integers; only the angle has a default, 120, when it is
            // missing or empty.
            data.turnType = int.Parse(turnType);
            string id = element.GetAttribute("id");
            data.id = int.Parse(id);
            string angle = element.GetAttribute("angle");
            data.angle = string.IsNullOrEmpty(angle) ? 120 : float.Parse(angle);
            return data;
        }

        MotorData ParseMotor(System.Xml.XmlElement element)
        {
            MotorData data = new MotorData();
            string id = element.GetAttribute("id");
            data.id = int.Parse(id);
            return data;
        }

        public bool DeleteModelData(string fullName)
        {
            // The file is deleted if present; the result reports only whether the cache held the
            // name.
            string type = ToType(fullName);
            string name = ToName(fullName);
            DeleteConfig(type, name);
            return Pool.Remove(fullName);
        }

        void DeleteConfig(string type, string xmlName)
        {
            string path = GetXmlPath(type, xmlName);
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
        }

        public ModelData CreateConfig(Robot robot)
        {
            // Null comes back when there is no robot or no motherboard data, and nothing is cached
            // or written then.
            if (robot == null) { return null; }
            ReadMotherboardDataMsgAck motherData = robot.MotherboardData;
            if (motherData == null) { return null; }
            ModelData modelData = new ModelData();

            modelData.name = robot.Name;
            modelData.id = robot.ID;
            modelData.dataType = robot.Type;
            //兼容老版本。
            modelData.level = 1;
            // Cached under the robot's full name before parts are added, so a later ParseConfig
            // with that name returns this instance instead of reading the file.
            Pool[robot.FullName] = modelData;

            // Parts are numbered from 1 in list order: the third servo becomes "seivo_3" with
            // source "seivo", and each byte in the list is stored as the part id.
            for (int i = 0; i < motherData.servos.Count; ++i)
            {
                byte jointId = motherData.servos[i];
                ServoData data = new ServoData();
                data.name = "seivo_" + (i + 1);
                data.source = "seivo";
                data.id = jointId;
                modelData.AddPart(data);
            }
            for (int i = 0; i < motherData.motors.Count; ++i)
            {
                byte jointId = motherData.motors[i];
                MotorData data = new MotorData();
                data.name = "motor_" + (i + 1);
                data.source = "motor";
                data.id = jointId;
                modelData.AddPart(data);
            }
            CreateConfig(modelData);
            return modelData;
        }

        void CreateConfig(ModelData data)
        {
            // The path is built from dataType and name, the same two inputs GetXmlPath gets from
            // ParseConfig.
            string path = GetXmlPath(data.dataType, data.name);
            System.Xml.XmlDocument ducument = CreateDocument(data);
            ducument.Save(path);
            // After saving, the path is passed to the platform layer as an added player-data file.
            Game.Platform.PlatformMgr.Instance.OperateSyncFile(data.name, ResFileType.Type_playerdata, path, OperateFileType.Operate_File_Add);
        }

        System.Xml.XmlDocument CreateDocument(ModelData data)
        {
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // Root holds RobotID, DataType and Level, which ParseConfig reads back; no Anim or
            // Model element is written.
            System.Xml.XmlDeclaration dec = document.CreateXmlDeclaration("1.0", "utf-8", "yes");
            document.AppendChild(dec);
            System.Xml.XmlElement root = document.CreateElement("Root");
            document.AppendChild(root);

            System.Xml.XmlElement element = document.CreateElement("RobotID");
            element.InnerText = data.id;
            root.AppendChild(element);

            element = document.CreateElement("DataType");
            element.InnerText = data.dataType;
            root.AppendChild(element);

            element = document.CreateElement("Level");
            element.InnerText = data.level.ToString();
            root.AppendChild(element);

            CreatePartsElement(document, root, data);
            return document;
        }

        void CreatePartsElement(System.Xml.XmlDocument document, System.Xml.XmlElement root, ModelData data)
        {
            List<PartData> parts = data.partsList;
            for (int i = 0; i < parts.Count; i++)
            {
                PartData part = parts[i];
                System.Xml.XmlElement element = document.CreateElement("GO");
                root.AppendChild(element);
                element.SetAttribute("name", part.name);
                element.SetAttribute("type", part.source);
                // Placeholder transform and color values; read back, they give zero vectors and
                // transparent black.
                element.SetAttribute("goPos", "(0,0,0)");
                element.SetAttribute("goAngle", "(0,0,0)");
                element.SetAttribute("goScale", "(0,0,0)");
                element.SetAttribute("goColor", "(0,0,0,0)");
                element.SetAttribute("parent", string.Empty);
                // Normal, MC, Line and Sensor parts get no child element, so ParsePartData reads
                // them back as plain PartData.
                switch (part.PartType)
                {
                    case PartType.Normal: { break; }
                    case PartType.MC: { break; }
                    case PartType.Line: { break; }
                    case PartType.Sensor: { break; }
                    case PartType.Servo:
                        {
                            ServoData servo = part as ServoData;
                            System.Xml.XmlElement servoElement = document.CreateElement(part.PartType.ToString());
                            element.AppendChild(servoElement);
                            // The id goes both on the GO as djid, for the legacy reader, and on
                            // the child Servo element as id, for ParsePartData; motors do the same
                            // with motorID.
                            element.SetAttribute("djid", servo.id.ToString());
                            servoElement.SetAttribute("id", servo.id.ToString());
                            servoElement.SetAttribute("turnType", servo.turnType.ToString());
                            servoElement.SetAttribute("angle", servo.angle.ToString());
                            break;
                        }
                    case PartType.Motor:
                        {
                            MotorData motor = part as MotorData;
                            System.Xml.XmlElement motorElement = document.CreateElement(part.PartType.ToString());
                            element.AppendChild(motorElement);
                            element.SetAttribute("motorID", motor.id.ToString());
                            motorElement.SetAttribute("id", motor.id.ToString());
                            break;
                        }
                    default:
                        { break; }
                }
            }
        }
    }
}
