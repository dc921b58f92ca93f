/*
 * Static helpers that report tracking events through Sdk.LM_TrackEvent. Each call passes a
 * category name taken from BigDataEvritraDriverMgrCategory, an event code (mostly from
 * BigDataPriroNiaPageEvent), the shared page name _dm, and one ParamPair that is either empty or
 * holds a single key and value. Most methods call the SDK synchronously and return its result.
 * businessEvent, the one-argument clickEvent and Win_Start instead run the call on a new thread
 * and return 0 at once. Methods that have a try/catch swallow any exception and return 0.
 * ClickEventGetPrivige and ClickEventSelectSoftware have no try/catch, so exceptions from them
 * reach the caller.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Evritra.BigData
{
    public static  class BigDataMethod
    {
        /// <summary>
        /// Passed as the third argument of every LM_TrackEvent call in this class.
        /// </summary>
        static string _dm = "WelcomePage";

        /// <summary>
        /// 主页面初始化并且发送设备进程启动日志
        /// </summary>
        public static int Init()
        {
            // Returns Sdk.LM_Init's result, or 0 if it throws.
            try
            {
                return Sdk.LM_Init();
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// 发送应用程序启动日志
        /// </summary>
        public static uint SetSoftwareEvent_Launch()
        {
            try
            {
                ParamPair paramPair = new ParamPair();
                //渠道号
                string channel = PriroNia.Data.EvritraServices.Instance.GetAppChannel();
                // The channel is lower-cased before it is sent. A null channel throws here, and
                // the catch below then returns 0.
                channel = channel.ToLower();
                paramPair.Key = "channel";
                paramPair.Value = channel;

                // In every call in this class, the fifth argument is 1 when the ParamPair carries
                // a key and value, and 0 when the pair is empty.
                return Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Click.ToString(), BigDataPriroNiaPageEvent.欢迎页启动, _dm, 1,  1, ref paramPair);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// 预装渠道启动日志
        /// </summary>
        public static uint SetSoftwareEvent_LaunchA()
        {
            
            try
            {
                string AppChannel = PriroNia.Data.EvritraServices.Instance.GetAppChannel();

                // Only channels whose lower-cased text contains "preload" are reported, so
                // "OEM_Preload_01" matches. Any other channel returns 0 without calling the SDK.
                // The value sent keeps the channel's original case.
                if(AppChannel.ToLower().Contains("preload"))
                {
 
                    ParamPair paramPair = new ParamPair();
                    paramPair.Key = "channel";
                 
                    paramPair.Value = AppChannel;
                    WareHouseMaster.Data.LogHelper.WriteLog("获取特权失败" , null);
                    return Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Click.ToString(), BigDataPriroNiaPageEvent.欢迎页启动_渠道, _dm, 1, 1, ref paramPair);
                }
                
                return 0;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// 点击领取特权
        /// new_old   true 为新用户   false为老用户
        /// </summary>
        public static uint ClickEventGetPrivige(bool new_old)
        {
            // Sends the key "login" with the value "new" or "old".
            ParamPair paramPair = new ParamPair { Key = "login" };
            if (new_old)
            {
                paramPair.Value = "new";
            }
            else
            {
                paramPair.Value = "old";
            }
            WareHouseMaster.Data.LogHelper.WriteLog("ClickEventGetPrivige", null);
            return Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Click.ToString(), BigDataPriroNiaPageEvent.领取特权, _dm, 1, 1, ref paramPair);

        }
        /// <summary>
        /// 点击特权弹窗 软件 
        /// </summary>
        public static uint ClickEventSelectSoftware(string softName,bool isSelected)
        {
            ParamPair paramPair = new ParamPair { Key = "login" };
            // The value becomes the software name, a "+", then the check state, so "Player"
            // unchecked gives "Player+不勾选".
            paramPair.Value = softName+"+";
            if (isSelected)
            {
                paramPair.Value += "勾选";
            }
            else
            {
                paramPair.Value += "不勾选";
            }
            WareHouseMaster.Data.LogHelper.WriteLog("ClickEventSelectSoftware", null);
            return Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Click.ToString(), BigDataPriroNiaPageEvent.软件列表选择, _dm, 1, 1, ref paramPair);

        }
        /// <summary>
        /// 业务日志上报
        /// </summary>
        public static uint businessEvent(string eventName)
        {
            // Each call starts a new foreground thread, and the process does not exit until that
            // thread ends. The SDK result is discarded inside the thread.
            Thread th = new Thread(() =>
             {
                 try
                 {
                     ParamPair paramPair = new ParamPair();
                     Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Business.ToString(), eventName, _dm, 1, 0, ref paramPair);

                 }
                 catch (Exception ex)
                 {
                 }

                 return;
             });
            th.Start();
            // Always 0, because the tracking call may not even have run yet.
            return 0;
        }

        /// <summary>
        /// 点击事件上报
        /// </summary>
		public static uint clickEvent(string eventName)
        {
            Thread th = new Thread(() =>
            {
                try
                {
                    ParamPair paramPair = new ParamPair();
                    Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Click.ToString(), eventName, _dm, 1, 0, ref paramPair);

                }
                catch (Exception ex)
                {
                }

                return;
            });
            th.Start();
            return 0;
        }


        /// <summary>
        /// Synchronous overload that sends one key/value pair. It ignores the SDK result and always
        /// returns 0.
        /// </summary>
        public static uint clickEvent(string eventName,string key,string value)
        {
            try
            {
                ParamPair paramPair = new ParamPair();
                paramPair.Key = key;
                paramPair.Value = value;
                Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Click.ToString(), eventName, _dm, 1, 1, ref paramPair);
            }
            catch (Exception Ex)
            {

                
            }

            return 0;

        }
        public static uint Win_Close()
        {
            try
            {
                ParamPair paramPair = new ParamPair();
                // Uses the Business category with an empty pair and returns the SDK result.
                return Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Business.ToString(), BigDataPriroNiaPageEvent.欢迎页窗口退出, _dm, 1, 0, ref paramPair);

            }
            catch (Exception ex)
            {
                return 0;
            }

        }

    
 /// <summary>
        /// 主页面初始化并且发送设备进程启动日志
        /// </summary>
        public static uint Win_Start()
        {
            // Sends the same event code as SetSoftwareEvent_Launch, but without the channel pair
            // and off the caller's thread.
            Thread th = new Thread(() =>
            {
                try
                {
                    ParamPair paramPair = new ParamPair();
                   Sdk.LM_TrackEvent(BigDataEvritraDriverMgrCategory.Click.ToString(), BigDataPriroNiaPageEvent.欢迎页启动, _dm,1, 0, ref paramPair);

                }
                catch (Exception ex)
                {
                }

                return;
            });
            th.Start();
            return 0;


        }



    }
}
