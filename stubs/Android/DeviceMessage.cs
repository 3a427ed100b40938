// Stands in for the motion gamepad's Java SDK, com.holyblade.CyberSdk.DeviceMessage: a device that
// queues key and touch-pad events as the JSON ShouBingSDK parses, holds battery levels and swing
// energies, and sends its notices by UnitySendMessage onto LianJieAndroid and ShouBingSDK.
// The host (the Player, tests) plays the gamepad through SetConnected/Key/Touch/Swing/Battery/Module.
using System.Collections.Generic;
using UnityEngine;

namespace com.holyblade.CyberSdk
{
    public class DeviceMessage
    {
        public static DeviceMessage m_instance = new DeviceMessage();

        public bool connected = true;
        public readonly Queue<string> keyEvents = new Queue<string>();
        public readonly Queue<string> touchEvents = new Queue<string>();
        public readonly int[] battery = { 0, 100, 100 };   // by device id: 1 right hand, 2 left hand
        public int energyLeft, energyRight;
        bool answeringBattery;

        static void Send(string objectName, string method, string json)
        {
            Engine.Log("Java -> " + objectName + "." + method + (json.Length > 0 ? " " + json : ""));
            Engine.UnitySendMessage(objectName, method, json);
        }

        // The gamepad's side
        public void SetConnected(bool on)
        {
            connected = on;
            Send("LianJieAndroid", on ? "lianjiechenggong" : "lianjieshibai", "");
        }
        public void Key(int deviceId, int keyCode, bool down) =>
            keyEvents.Enqueue("{\"deviceId\":" + deviceId + ",\"keyCode\":" + keyCode + ",\"status\":" + (down ? 1 : 0) + "}");
        public void Touch(int deviceId, int x, int y) =>
            touchEvents.Enqueue("{\"deviceId\":" + deviceId + ",\"x\":" + x + ",\"y\":" + y + "}");
        /// <summary>A swing of the blue (tongzhilan) or red (tongzhihong) player; its energy is also the hand's current energy.</summary>
        public void Swing(bool red, bool left, int energy)
        {
            if (left) energyLeft = energy; else energyRight = energy;
            Send("ShouBingSDK", red ? "tongzhihong" : "tongzhilan", "{\"isyou\":" + (left ? "true" : "false") + ",\"nengliang\":" + energy + "}");
        }
        public void Battery(int deviceId, int level) => battery[deviceId] = level;
        public void Module(int module) => Send("ShouBingSDK", "LogReadModule1", "{\"deviceId\":0,\"module\":" + module + "}");

        // The SDK's calls (AndroidJavaObject.Call by name)
        public void lianjie()
        {
            Engine.Log("Java: lianjie");
            Send("LianJieAndroid", connected ? "lianjiechenggong" : "lianjieshibai", "");
        }
        public bool getshifoucharu() => connected;
        public int getkeyeventlength() => keyEvents.Count;
        public string getkeyevent() => keyEvents.Dequeue();
        public int gettouchlength() => touchEvents.Count;
        public string gettouchevent() => touchEvents.Dequeue();
        public int geteneryzuo() => energyLeft;
        public int geteneryyou() => energyRight;
        public int getsensorlength() => 0;
        public string getSensorEvent() => "{\"deviceId\":0,\"accX\":0,\"accY\":0,\"accZ\":0,\"gyroX\":0,\"gyroY\":0,\"gyroZ\":0}";
        public int getbatterylength() => 0;

        /// <summary>Each connected hand reports its level; a re-request made while answering (after a 0 reading) waits for the next call.</summary>
        public void getBattery()
        {
            if (!connected || answeringBattery) return;
            answeringBattery = true;
            try
            {
                for (int id = 1; id <= 2; id++)
                    Send("ShouBingSDK", "LogReadBattery11", "{\"deviceId\":" + id + ",\"battery\":" + battery[id] + "}");
            }
            finally { answeringBattery = false; }
        }
        public void getdevicestate()
        {
            int s = connected ? 1 : 0;
            Send("ShouBingSDK", "OnDeviceState", "{\"leftState\":" + s + ",\"rightState\":" + s + "}");
        }
        public void getDongleVersion() => Send("ShouBingSDK", "LogDongleVersion1", "{\"deviceId\":0,\"Version\":1}");
        public void getDeviceVersion()
        {
            for (int id = 1; id <= 2; id++) Send("ShouBingSDK", "LogDeviceVersion1", "{\"deviceId\":" + id + ",\"Version\":1}");
        }
    }
}
