/*
 * Wraps three calls to a label template web API that must run in order. LoginWeb69 posts
 * credentials and returns a model whose token authorizes later calls. PreviewTemplateFile uploads
 * a template file as multipart form data with that token, and AddTemplate posts the preview
 * result's size, URL and checksum with a device type code. Each URL comes from CreateURI and is
 * sent through SendPostRequest or SendFileRequest, which build a fresh HttpClient per call.
 * Failures are shown in a message box rather than thrown, and the public methods then return null
 * or false.
 */
using ClassLibrary.Class;
using DAL;
using LS2.Class;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ClassLibrary.Class
{
   /// <summary>
   /// Holds no state besides loginID, so one instance can run the login, preview and add steps in
   /// sequence; the bearer token is passed in by the caller each time rather than stored.
   /// </summary>
   public class UploadWeb69
    {
        /// <summary>
        /// Generated once per instance and sent with every login from it, so repeated logins
        /// through the same object share one loginID while each request gets a new requestId.
        /// </summary>
        private string loginID = Guid.NewGuid().ToString();

        /// <summary>
        /// Login69
        /// </summary>
        /// <param name="mchCode">商家代码</param>
        /// <param name="userCode">用户代码</param>
        /// <param name="password">密码</param>
        public async Task<LoginResponseModel> LoginWeb69(string mchCode, string userCode, string password)
        {
            try
            {
                Uri Url = null;
                LoginRequestModel vPar = null;
                Url = CreateURI("https://api.labelcloud.example", "cls69/login/login", null);
                vPar = new LoginRequestModel();
                vPar.clientType = "LINK69";
                vPar.mchCode = mchCode;
                vPar.userCode = userCode;
                vPar.password = password;
                // Both fields are left null; Newtonsoft writes null properties by default, so they
                // still appear in the body as JSON nulls.
                vPar.imgValidateCode = null;
                vPar.posMchCode = null;
                vPar.loginID = loginID;
                vPar.requestId = Guid.NewGuid().ToString();
                var parValue = JsonConvert.SerializeObject(vPar);
                // Only the merchant and user codes are logged; the password travels solely in the
                // serialized body.
                Log.WriteLog("[LoginWeb69] request: mchCode=" + mchCode + ", userCode=" + userCode);
                // No auth argument is given, so the default empty string makes SendPostRequest
                // skip the Authorization header.
                var response = await SendPostRequest(Url.ToString(), parValue);
                // A null response means SendPostRequest already caught an exception and showed its
                // message, so this method just returns null.
                if (response != null)
                {
                    var msgResult = await response.Content.ReadAsStringAsync();
                    // On success only the status name is logged, which keeps the body holding the
                    // token out of the log; any other status logs the raw body.
                    Log.WriteLog("[LoginWeb69] Response:" + (response.StatusCode == System.Net.HttpStatusCode.OK ? response.StatusCode.ToString() : msgResult));
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var model = JsonConvert.DeserializeObject<LoginResponseModel>(msgResult);
                        return model;
                    }
                    else
                    {
                        // Error bodies are read as code/message/payload; an empty body
                        // deserializes to null and shows nothing, while non-JSON text throws and
                        // the catch below shows that message instead.
                        BaseResponseModel baseResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<BaseResponseModel>(msgResult);
                        if (baseResponse != null)
                            MessageBox.Show(baseResponse.message);
                    }
                }
                return null;
            }
            catch(Exception ex)
            {              
                MessageBox.Show(ex.Message);
                return null;
            }                      
        }

        /// <summary>
        /// Expects the model from a successful LoginWeb69; a null model throws inside the try,
        /// which shows the exception message and returns null.
        /// </summary>
        public async Task<PreviewTemplateFileResponseModel> PreviewTemplateFile(LoginResponseModel loginResponseModel,string filePath,string DevType)
        {
            try
            {
                PreviewTemplateFileResponseModel itemPreviewTemplateFileResponseModel = null;
                // The leading question mark is needed because CreateURI appends parameters
                // verbatim; DevType goes in unescaped as the TerminalType value.
                var requestId = "?RequestId=" + Guid.NewGuid().ToString() + "&Language=zh-Hans&TerminalType=" + DevType;

                var url = CreateURI("https://api.labelcloud.example", "cls69/file/PreviewTemplateFile", requestId);
                var response = await SendFileRequest(url.ToString(), loginResponseModel.token, filePath);
                if (response != null)
                {
                    var msgResult = await response.Content.ReadAsStringAsync();
                    // The file path is logged with every reply, whatever the status, so failed
                    // uploads can be matched to their file.
                    Log.WriteLog("[PreviewTemplateFile] Response:" + msgResult+"  [filePath]:"+ filePath);
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        itemPreviewTemplateFileResponseModel = Newtonsoft.Json.JsonConvert.DeserializeObject<PreviewTemplateFileResponseModel>(msgResult);
                    }
                    else
                    {
                        BaseResponseModel baseResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<BaseResponseModel>(msgResult);
                        if (baseResponse!=null)
                            MessageBox.Show(baseResponse.message);
                        return null;
                    }
                }
                // If SendFileRequest returned null, this is null too, as after a non-OK status or an
                // exception.
                return itemPreviewTemplateFileResponseModel;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// auth is the bearer token string; the result is true only for an HTTP 200 reply, and
        /// false for any other status, a failed send or an exception.
        /// </summary>
        public async Task<bool> AddTemplate(PreviewTemplateFileResponseModel previewTemplateFile,string auth,string DevType,int LabelmodelIndex)
        {
            try
            {
                var url = CreateURI("https://api.labelcloud.example", "cls69/template/addTemplate", null);
                AddTemplateRequestModel addTemplateRequestModel = new AddTemplateRequestModel();
                addTemplateRequestModel.requestId = Guid.NewGuid().ToString();
                var type = "";
                // The comparison is case sensitive, so only exactly "ESL" takes the index-based
                // branch; any other DevType is treated as a width-based LS type.
                if(DevType== "ESL")
                {
                    addTemplateRequestModel.width = previewTemplateFile.width;
                    addTemplateRequestModel.height = previewTemplateFile.height;
                    // LabelmodelIndex picks the code, e.g. 13 gives EPD-BWRY-296x152; an index
                    // with no case, such as 1, leaves type as the empty string, which is then
                    // sent.
                    switch (LabelmodelIndex)
                    {
                        case 8:type = "LCD-800x1280";break;
                        case 7:type = "LCD-800x480";break;
                        case 2:type = "LCD-320x240";break;
                        case 3:type = "EPD-BW-212x104";break;
                        case 6:type = "EPD-BWR-250x122";break;
                        case 13:type = "EPD-BWRY-296x152";break;
                        case 4:type = "EPD-BW-296x128";break;
                        case 5:type = "EPD-BWR-400x300";break;
                    }
                }
                else
                {
                    addTemplateRequestModel.width = previewTemplateFile.width;
                    addTemplateRequestModel.height = previewTemplateFile.height;
                    type = "LS_56";
                    // Width alone picks the code: 72 gives LS_72, while a width outside the six
                    // listed values, such as 60, falls through to LS_Other.
                    if (addTemplateRequestModel.width == 40) type = "LS_40";
                    else if (addTemplateRequestModel.width == 48) type = "LS_48";
                    else if (addTemplateRequestModel.width == 56) type = "LS_56";
                    else if (addTemplateRequestModel.width == 72) type = "LS_72";
                    else if (addTemplateRequestModel.width == 80) type = "LS_80";
                    else if (addTemplateRequestModel.width == 104) type = "LS_104";
                    else type = "LS_Other";
                }
            
                addTemplateRequestModel.templateTypeCode = type;
                // The remaining fields are copied from the preview reply, with templateUrl and
                // templateChecksum mapped onto url and checkSum.
                addTemplateRequestModel.orientation = previewTemplateFile.orientation;
                addTemplateRequestModel.displayProducts = previewTemplateFile.displayProducts;
                addTemplateRequestModel.templateName = previewTemplateFile.templateName;
                addTemplateRequestModel.url = previewTemplateFile.templateUrl;
                addTemplateRequestModel.checkSum = previewTemplateFile.templateChecksum;
                addTemplateRequestModel.priceMode = previewTemplateFile.priceMode;
                var parValue = JsonConvert.SerializeObject(addTemplateRequestModel);
                // The whole request body is logged, including the template URL and checksum.
                Log.WriteLog("[AddTemplate] request:" + parValue);
                var response = await SendPostRequest(url.ToString(), parValue, auth);
                if (response != null)
                {
                    var msgResult = await response.Content.ReadAsStringAsync();
                    Log.WriteLog("[AddTemplate] response:" + msgResult);
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        return true;
                    }
                    else
                    {
                        BaseResponseModel baseResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<BaseResponseModel>(msgResult);
                        if (baseResponse != null)
                            MessageBox.Show(baseResponse.message);
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends filePath as a multipart form part named Label, using the full path string as the
        /// file name, under a Bearer header built from authorization.
        /// </summary>
        private async Task<System.Net.Http.HttpResponseMessage> SendFileRequest(string uri, string authorization, string filePath)
        {
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    // The ten-second limit covers the whole upload; a timeout surfaces as a
                    // cancellation exception, caught below, so the caller receives null.
                    client.Timeout = TimeSpan.FromSeconds(10);
                    using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, uri))
                    {
                        var auth = "Bearer " + authorization;
                        request.Headers.Add("Authorization", auth);

                        var multipartFormDataContent = new System.Net.Http.MultipartFormDataContent();
                        // File.OpenRead throws for a missing or locked file; the stream belongs to
                        // the content, which is disposed along with the request.
                        multipartFormDataContent.Add(
                            new System.Net.Http.StreamContent(File.OpenRead(filePath)),
                            "Label",
                            filePath);

                        request.Content = multipartFormDataContent;
                        // SendAsync buffers the whole body by default, so callers can still read
                        // response.Content after the using blocks dispose the client and request.
                        var response = await client.SendAsync(request);
                        return response;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 发送post请求
        /// </summary>
        private async Task<System.Net.Http.HttpResponseMessage> SendPostRequest(string uri, string json,string auth="")
        {
            // The default empty auth sends no Authorization header; any other value becomes a
            // Bearer token. No timeout is set, so HttpClient's 100-second default applies.
            try
            {
                // These using declarations dispose the client and request when the method returns,
                // after SendAsync has already buffered the response.
                using var client = new System.Net.Http.HttpClient();
                using var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, uri);
                if (auth != "")
                {
                    var authorization = "Bearer " + auth;
                    request.Headers.Add("Authorization", authorization);
                }
                var reqContent = new System.Net.Http.StringContent(json, Encoding.UTF8, "application/json");
                request.Content = reqContent;
                var response = await client.SendAsync(request);
                return response;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        public Uri CreateURI(string domain, string action, string parameters = null)
        {
            var url = string.Empty;
            url = domain;
            // A null or empty action leaves the domain alone; otherwise a trailing slash on the
            // domain decides whether a separator is added, so neither form produces a double
            // slash.
            if (!string.IsNullOrEmpty(action))
            {
                if (url.EndsWith("/"))
                    url = string.Format("{0}{1}", domain, action);
                else
                    url = string.Format("{0}/{1}", domain, action);
            }

            // Parameters are appended with no separator, so callers must start them with a
            // question mark, as PreviewTemplateFile does.
            if (parameters != null)
            {
                url += parameters;
            }

            // The Uri constructor throws UriFormatException for a relative or malformed string;
            // the three methods here call this inside their try blocks, so that becomes a message
            // box.
            var request = new Uri(url);
            return request;
        }
    }

    /// <summary>
    /// Shape of error replies: on a non-200 status the callers deserialize the body into this and
    /// show message to the user. Since payload is typed object, Newtonsoft fills it with a JToken
    /// when the JSON holds an object or array.
    /// </summary>
    public class BaseResponseModel
    {
        private string _code;
        private string _message;
        private object _payload;
        /// <summary>
        /// 状态码
        /// </summary>
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// 消息
        /// </summary>
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }
        /// <summary>
        ///数据单元
        /// </summary>
        public object payload
        {
            get { return _payload; }
            set { _payload = value; }
        }
    }

    /// <summary>
    /// Serialized as-is by LoginWeb69 with no naming attributes, so the JSON keys are exactly these
    /// lower-camel property names.
    /// </summary>
    public class LoginRequestModel
    {
        private string _clientType;
        private string _mchCode;
        private string _userCode;
        private string _password;
        private object _imgValidateCode;
        private object _posMchCode;
        private string _loginID;
        private string _requestId;

        /// <summary>
        /// 客户端类型（取值:"LINK69"）
        /// </summary>
        public string clientType
        {
            get { return _clientType; }
            set { _clientType = value; }
        }
        /// <summary>
        /// 租户代码
        /// </summary>
        public string mchCode
        {
            get { return _mchCode; }
            set { _mchCode = value; }
        }
        /// <summary>
        /// 用户代码
        /// </summary>
        public string userCode
        {
            get { return _userCode; }
            set { _userCode = value; }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// 图片验证码输入值
        /// </summary>
        public object imgValidateCode
        {
            get { return _imgValidateCode; }
            set { _imgValidateCode = value; }
        }
        /// <summary>
        /// 无实际意义目前只做签名而存在的字段不需要赋值
        /// </summary>
        public object posMchCode
        {
            get { return _posMchCode; }
            set { _posMchCode = value; }
        }
        /// <summary>
        /// 登录唯一封识可设為固定值，取值：(如"29da6100-eb43-436a-9fbc-d5a097005327")
        /// </summary>
        public string loginID
        {
            get { return _loginID; }
            set { _loginID = value; }
        }
        /// <summary>
        /// 请求中编号要求不能重复(如"4529c9ab5f1a42df")，用于区分操作来源，用于错误跟踪。
        /// 注:此编号将包含在响应消息中不是必须字段可以传空。
        /// </summary>
        public string requestId
        {
            get { return _requestId; }
            set { _requestId = value; }
        }
    }
}
