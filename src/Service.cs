/*
 * Sends JSON requests to the SOAP endpoint's single Execute operation and turns the asynchronous
 * reply into a callback. The overloads chain: an object request is serialized with Json.NET, the
 * string call goes through a new MobileClient, and the typed overloads deserialize the returned
 * string into T. Every failure, whether serialization, transport, reading the result or
 * deserialization, arrives as the callback's first argument with a null second argument.
 */
using System;
using Android.Util;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    public class Service
    {
        /// <summary>
        /// Json数据适用
        /// </summary>
        protected void Execute(string action, string data, Action<Exception, string> callback)
        {
            Log.Info(this.GetType().FullName, action);
            // A new proxy is made per call because a handler is added on each call; reusing one
            // proxy would make earlier callbacks fire again on later completions.
            var proxy = new Com.Valralin.Canteen.MobileClient();
            proxy.ExecuteCompleted += (sender, e) =>
            {
                // A null callback is allowed here and just drops the reply.
                if (callback == null) return;
                if (e.Error != null) callback(e.Error, null);
                else
                {
                    string result;
                    try
                    {
                        // Reading Result calls RaiseExceptionIfNecessary, so it throws when the
                        // call was cancelled even though Error is null; the catch turns that into
                        // an error callback.
                        result = e.Result;
                        Log.Info(this.GetType().FullName, result);
                    }
                    catch (System.Exception ex)
                    {
                        callback(ex, null);
                        return;
                    }
                    // Error is null on this path, so the callback gets a null exception and the
                    // raw JSON string.
                    callback(e.Error, result);
                }
            };

            proxy.ExecuteAsync(action, data);
        }

        protected void Execute(string action, object data, Action<Exception, string> callback)
        {
            try
            {
                this.Execute(action, JsonConvert.SerializeObject(data), callback);
            }
            catch (Exception ex)
            {
                callback(ex, null);
            }
        }

        /// <summary>
        /// Json数据适用
        /// </summary>
        protected void Execute<T>(string action, string data, Action<Exception, T> callback) where T : class
        {
            this.Execute(action, data, (e, result) =>
            {
                if (callback == null) return;

                // Stays null on failure, because T is constrained to a class.
                T value = default(T);
                try
                {
                    if (e == null)
                        value = JsonConvert.DeserializeObject<T>(result);
                }
                catch (Exception ex)
                {
                    // A deserialization failure is reported through the same exception argument as
                    // a transport error.
                    e = ex;
                }
                callback(e, value);
            });
        }

        protected void Execute<T>(string action, object data, Action<Exception, T> callback) where T : class
        {
            try
            {
                this.Execute<T>(action, JsonConvert.SerializeObject(data), callback);
            }
            catch (Exception ex)
            {
                callback(ex, default(T));
            }
        }
    }
}
