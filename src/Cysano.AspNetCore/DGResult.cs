/*
 * Extends MVC's JsonResult so a dialog submission gets one JSON envelope with status, message,
 * payload, extra data, time and id. Callers fill the properties, directly or through the
 * constructor, and the envelope is only built when the framework executes the result.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using NewLife;
using System;
using System.Threading.Tasks;
namespace Cysano.Helpers
{
    /// <summary>
    /// <para>AJAX 请求返回结果</para>
    /// <para>用于响应基于Dialog组件的提交操作</para>
    /// </summary>
    public class DGResult : JsonResult
    {
        /// <summary>
        /// 操作的结果具体信息
        /// </summary>
        public string Message
        {
            set;
            get;
        }
        /// <summary>
        /// 返回结果的数据
        /// </summary>
        public object Data
        {
            set;
            get;
        }
        /// <summary>
        /// 记录刷新页面TAB页面需要传递的数据
        /// </summary>
        public object ExtData
        {
            set;
            get;
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperationTime
        {
            set;
            get;
        }
        /// <summary>
        /// 状态码，主要用于标识提交操作是否成功
        /// </summary>
        public StateCode Code
        {
            // Defaults to failure, so a result that never sets Code reports failure.
            set;
            get;
        } = StateCode.failure;
        public string Id
        {
            set;
            get;
        }
        /// <summary>初始化</summary>
        public DGResult() : base(null)
        {
            // This constructor leaves Id empty, and ExecuteResultAsync assigns it later.
            this.OperationTime = DateTime.Now;
        }
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="code"></param>
        /// <param name="message"></param>
        /// <param name="data"></param>
        public DGResult(StateCode code, string message, object data = null, object extdata = null) : base(null)
        {
            Code = code;
            Message = message;
            Data = data;
            OperationTime = DateTime.Now;
            this.ExtData = extdata;
            Id = Guid.NewGuid().ToString();
        }
        /// <inheritdoc />
        public override Task ExecuteResultAsync(ActionContext context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            // An empty or whitespace Id, as left by the parameterless constructor, gets a new GUID
            // here, so every response carries an id.
            if (Id.IsNullOrWhiteSpace())
            {
                Id = Guid.NewGuid().ToString();
            }
            // Value is rebuilt on each execution, and these member names become the JSON keys,
            // with code holding Code.Value().
            Value = new
            {
                code = Code.Value(),
                msg = Message,
                time = OperationTime,
                data = Data,
                ext = ExtData,
                Id = Id
            };
            // The base JsonResult serializes Value to the response.
            return base.ExecuteResultAsync(context);
        }
    }
}
