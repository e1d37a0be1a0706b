/*
 * Sensor part view that shows the sensor's numeric id as two digit textures on the Num1 and Num2
 * renderers under its ID child. Children attached to it keep their world placement.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Model
{
    public class SensorView : PartView
    {
        private const int MaxNum = 2;
        private readonly List<Renderer> numRenderers = new List<Renderer>();      
        
        protected override void Init()
        {
            Transform ID = transform.Find("ID");

            if (ID == null)
            {
                return;
            }

            for (int i = 1; i <= MaxNum; ++i)
            {
                Transform tf = ID.Find("Num" + i);
                Renderer renderer = tf.GetComponent<Renderer>();
                numRenderers.Add(renderer);
            }
        }

        public override void Build(PartData data)
        {
            SensorData sensorData = data as SensorData;

            if (sensorData == null)
            {
                return;
            }

            // Fewer than two renderers means Init found no ID node, so no digits are shown.
            if (numRenderers.Count < MaxNum)
            {
                return;
            }

            int id = sensorData.id;
            // The tens digit goes to the first renderer and the units digit to the second; id 23
            // shows 2, then 3.
            numRenderers[0].material.mainTexture = SingletonObject<ModelViewTexLoader>.Inst.GetNumTexture(id / 10);
            numRenderers[1].material.mainTexture = SingletonObject<ModelViewTexLoader>.Inst.GetNumTexture(id % 10);
        }

        public override void AttachChild(Transform child)
        {
            child.SetParent(transform, true);
        }
    }
}
