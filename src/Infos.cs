/*
 * Plain data classes that Newtonsoft.Json turns to and from the JSON exchanged with a server; the
 * property names serve as the JSON keys. Each operation is a container class holding a nested
 * Request, derived from RequestModel, and a nested Response that carries a ResultInfo. Entity
 * classes such as ClaimInfo, MenuInfo and MaterialInfo appear both as request payloads and as
 * response Data. RequestModel's constructor stamps every request with a fresh id, the device id
 * and the signed-in user's identity from Setting. Properties marked JsonIgnore hold client-side
 * state only.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Canteen.Droid
{
    /// <summary>
    /// The lowercase property names are matched to the JSON keys as written; renaming a property
    /// changes which key it binds to. The object nests an address and a point with decimal x and y
    /// under content.
    /// </summary>
    public class BaiduIpInfo
    {
        public string address { get; set; }
        public int status { get; set; }
        public ContentInfo content { get; set; }

        /// <summary>
        /// Nested inside BaiduIpInfo, so outside code refers to it as BaiduIpInfo.ContentInfo.
        /// </summary>
        public class ContentInfo
        {
            public string address { get; set; }
            public PointInfo point { get; set; }

            public class PointInfo
            {
                public decimal x { get; set; }
                public decimal y { get; set; }
            }
        }


    }
    public class ClaimImageInfo
    {
        public int ClaimImageId { get; set; }
        public string ImageName { get; set; }
        public string ImageUrl { get; set; }
        public string ImageThumUrl { get; set; }
    }

    /// <summary>
    /// A claim holds two image lists of different types, Images (ClaimImageInfo) and ClaimImg
    /// (UploadImageInfo), plus its Menus. Each menu in turn holds its Materials. The whole tree is
    /// sent by AddClaimInfo and UpdateClaimInfo and returned in their Data.
    /// </summary>
    public class ClaimInfo
    {
        public int Confirm { get; set; }
        public int ClaimId { get; set; }
        public string ClaimGuid { get; set; }
        public int OrganizationId { get; set; }
        public string FoodMethodCode { get; set; }
        public string FoodMethodName { get; set; }
        public string FoodTypeCode { get; set; }
        public string FoodTypeName { get; set; }
        /// <summary>
        /// ClaimDate and ClaimEndDate are non-nullable DateTime, so a claim missing them in JSON
        /// deserializes to DateTime.MinValue.
        /// </summary>
        public DateTime ClaimDate { get; set; }
        public DateTime ClaimEndDate { get; set; }
        public int PeopleQty { get; set; }
        public string ClaimMemo { get; set; }
        public List<ClaimImageInfo> Images { get; set; }
        public List<UploadImageInfo> ClaimImg { get; set; }
        public List<ClaimMenuInfo> Menus { get; set; }
        public int Status { get; set; }
        public string StatusCode { get; set; }
        public string StatusDesc { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// Longitude and Latitude are decimal here, while BaiduIpInfo's point uses decimal x and y,
        /// so values can be copied between them without conversion.
        /// </summary>
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public string AuditMemo { get; set; }
        /// <summary>
        /// JsonIgnore keeps Removed out of every request and response, so a deserialized claim
        /// always starts with Removed false.
        /// </summary>
        [JsonIgnore]
        public bool Removed { get; set; }

    }

    public class ClaimMaterialInfo
    {
        public int ClaimMaterialId { get; set; }
        public string ClaimMaterialGuid { get; set; }
        public int MenuDetailId { get; set; }
        public int MaterialId { get; set; }
        public string MaterialName { get; set; }
        public string MaterialImgUrl { get; set; }
        public string MaterialImgThumUrl { get; set; }
        public decimal MaterialPrice { get; set; }
        public string MaterialPriceMeasure { get; set; }
        public string MaterialPriceMeasureName { get; set; }
        public decimal MaterialQty { get; set; }
        public string MaterialQtyMeasure { get; set; }
        public string MaterialQtyMeasureName { get; set; }
    }

    /// <summary>
    /// 申领菜品模型
    /// </summary>
    public class ClaimMenuInfo
    {
        /// <summary>
        /// 申领菜品ID
        /// </summary>
        public int ClaimMenuId { get; set; }
        /// <summary>
        /// 申领菜品GUID
        /// </summary>
        public string ClaimMenuGuid { get; set; }
        /// <summary>
        /// 菜品ID
        /// </summary>
        public int MenuId { get; set; }
        /// <summary>
        /// MenuTypeCode and MenuTypeName are serialized, unlike MenuType below, which is marked
        /// JsonIgnore.
        /// </summary>
        public string MenuTypeCode { get; set; }
        public string MenuTypeName { get; set; }
        /// <summary>
        /// 菜品名称
        /// </summary>
        public string MenuName { get; set; }
        /// <summary>
        /// 菜品品牌
        /// </summary>
        public string MenuBrand { get; set; }
        /// <summary>
        /// 菜品图片
        /// </summary>
        public string MenuImgUrl { get; set; }
        /// <summary>
        /// 菜品图片
        /// </summary>
        public string MenuImgThumUrl { get; set; }
        /// <summary>
        /// 菜品数量
        /// </summary>
        public int MenuQty { get; set; }
        /// <summary>
        /// 成本金额
        /// </summary>
        public decimal MenuRealPrice { get; set; }
        /// <summary>
        /// 成品重量
        /// </summary>
        public decimal MenuWeight { get; set; }
        /// <summary>
        /// 成品重量单位
        /// </summary>
        public string MenuWeightMeasure { get; set; }
        /// <summary>
        /// 前端保存原始图片信息
        /// </summary>
        public UploadImageInfo MenuImg { get; set; }
        /// <summary>
        /// 明细
        /// </summary>
        public List<ClaimMaterialInfo> Materials { get; set; }
        /// <summary>
        /// MenuType and Path are JsonIgnore: they never reach the server and come back unset (null)
        /// from any deserialized response.
        /// </summary>
        [JsonIgnore]
        public string MenuType { get; set; }
        [JsonIgnore]
        public string Path { get; set; }
    }

    public class FeedbackInfo
    {
        public int FeedbackId { get; set; }
        public string FeedbackTitle { get; set; }
        public string FeedbackContent { get; set; }
        public string FeedbackStatusCode { get; set; }
        public string FeedbackStatusName { get; set; }
        public string ReplyUserId { get; set; }
        public string ReplyUserName { get; set; }
        public string ReplyContent { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime UpdateDate { get; set; }
    }

    public class KnowledgeCategoryInfo
    {
        public int WebCategoryId { get; set; }
        public string WebCategoryCode { get; set; }
        public string WebCategoryName { get; set; }
        public string WebCategoryImg { get; set; }
        public string WebCategoryUrl { get; set; }
        public int ParentWebCategoryId { get; set; }
        public string ParentWebCategoryCode { get; set; }
        public int SeqNo { get; set; }
    }

    public class KnowledgeInfo
    {
        public int WebCategoryId { get; set; }
        public string WebCategoryCode { get; set; }
        public string WebCategoryName { get; set; }
        public int WebContentId { get; set; }
        public string WebContentCode { get; set; }
        public string WebContentName { get; set; }
        public string WebContentImg { get; set; }
        public string WebContentUrl { get; set; }
        public string WebContentHtml { get; set; }
        public int SeqNo { get; set; }
    }

    public class LocationInfo
    {
        public string LocationType { get; set; }
        public string LocationCode { get; set; }
        public string LocationName { get; set; }
        public string LocationValue { get; set; }
        public string LocationDesc { get; set; }
    }

    /// <summary>
    /// Used both as the payload of AddMaterialInfo and UpdateMaterialInfo and as the row model of
    /// the material list. The list sends whole instances to the edit screen as JSON under the
    /// "Model" extra.
    /// </summary>
    public class MaterialInfo
    {
        public int OrganizationId { get; set; }
        public int MaterialId { get; set; }
        public string MaterialTypeCode { get; set; }
        public string MaterialTypeName { get; set; }
        public string MaterialName { get; set; }
        public string MaterialImgUrl { get; set; }
        public string MaterialImgThumUrl { get; set; }
        /// <summary>
        /// The material list shows this value with two decimals; MaterialDefaultMeasure and its
        /// name travel with it as separate strings.
        /// </summary>
        public decimal MaterialDefaultPrice { get; set; }
        public string MaterialDefaultMeasure { get; set; }
        public string MaterialDefaultMeasureName { get; set; }
        public string PurchaseModel { get; set; }
        public string PurchaseModelName { get; set; }
        public UploadImageInfo MaterialImg { get; set; }

        /// <summary>
        /// Removed is set by the material list while a delete for that row is pending and reset if
        /// the delete fails. Being JsonIgnore, it is not carried when the row is serialized for the
        /// edit screen.
        /// </summary>
        [JsonIgnore]
        public bool Removed { get; set; }

        /// <summary>
        /// Checked is also JsonIgnore, so it is lost whenever an instance round-trips through JSON.
        /// </summary>
        [JsonIgnore]
        public bool Checked { get; set; }
    }

    /// <summary>
    /// Each detail line pairs a quantity with its measure code and name, and a price with its own
    /// measure code and name. Quantity and price may therefore be in different units.
    /// </summary>
    public class MenuDetailInfo
    {
        public int MenuDetailId { get; set; }
        public int MaterialId { get; set; }
        public string MaterialName { get; set; }
        public string MaterialImgUrl { get; set; }
        public string MaterialImgThumUrl { get; set; }
        public decimal DetailQty { get; set; }
        public string DetailQtyMeasure { get; set; }
        public string DetailQtyMeasureName { get; set; }
        public decimal DetailPrice { get; set; }
        public string DetailPriceMeasure { get; set; }
        public string DetailPriceMeasureName { get; set; }

    }

    public class MenuInfo
    {
        public int MenuId { get; set; }
        public int OrganizationId { get; set; }
        public string FoodMethodCode { get; set; }
        public string FoodMethodName { get; set; }
        public string MenuTypeCode { get; set; }
        public string MenuTypeName { get; set; }
        public string MenuName { get; set; }
        public string MenuBrand { get; set; }
        public string MenuImgUrl { get; set; }
        public string MenuImgThumUrl { get; set; }
        /// <summary>
        /// MenuWeight is double here but decimal in ClaimMenuInfo, so copying a menu's weight into
        /// a claim menu needs an explicit cast.
        /// </summary>
        public double MenuWeight { get; set; }
        public string MenuWeightMeasure { get; set; }
        public List<MenuDetailInfo> Items { get; set; }
        public UploadImageInfo MenuImg { get; set; }
        [JsonIgnore]
        public bool Removed { get; set; }
        [JsonIgnore]
        public bool Checked { get; set; }
    }

    public class MessageInfo
    {
        public int MessageId { get; set; }
        public string MessageTitle { get; set; }
        public string MessageBrief { get; set; }
        public string MessageContent { get; set; }
        public string MessageUrl { get; set; }
        public int Status { get; set; }
        public DateTime CreateDate { get; set; }
    }

    public class OrganizationInfo
    {
        public int OrganizationTypeId { get; set; }
        public string OrganizationTypeCode { get; set; }
        public string OrganizationTypeName { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationCode { get; set; }
        public string OrganizationName { get; set; }
        public string OrganizationDesc { get; set; }
        public int OrganizationStudents { get; set; }
        public string OrganizationProvinceCode { get; set; }
        public string OrganizationProvinceName { get; set; }
        public string OrganizationCityCode { get; set; }
        public string OrganizationCityName { get; set; }
        public string OrganizationAreaCode { get; set; }
        public string OrganizationAreaName { get; set; }

        public string FoodMethodCode { get; set; }
        public string FoodMethodName { get; set; }
        public string FoodTypeCode { get; set; }
        public string FoodTypeName { get; set; }
    }

    /// <summary>
    /// AddClaimInfo.Response and UpdateClaimInfo.Response have the same shape: Result, ShowConfirm,
    /// ConfirmDesc and the claim returned in Data.
    /// </summary>
    public class AddClaimInfo
    {
        public class Request : RequestModel
        {
            public ClaimInfo Claim { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public int ShowConfirm { get; set; }
            public string ConfirmDesc { get; set; }
            public ClaimInfo Data { get; set; }
        }
    }

    /// <summary>
    /// Base of every Request class here. Because object initializers run after this constructor, a
    /// caller that sets OrganizationId or another field in an initializer overrides the value
    /// copied from Setting.User. The material list does this when it builds its requests.
    /// </summary>
    public class RequestModel
    {
        public RequestModel()
        {
            // Guid.ToString() with no format gives the 36-character hyphenated form. A new id is
            // made only when a request object is constructed; reusing one object for several calls
            // sends the same RequestCode each time.
            RequestCode = Guid.NewGuid().ToString();
            TerminalImei = Setting.DeviceId;
            // With no signed-in user, RoleId, UserId and OrganizationId stay 0 and UserSession
            // stays null. A request built before sign-in keeps those values even after a user
            // signs in.
            if (Setting.User != null)
            {
                RoleId = Setting.User.RoleId;
                UserId = Setting.User.UserId;
                UserSession = Setting.User.UserSession;
                OrganizationId = Setting.User.OrganizationId;
            }
        }

        public string RequestCode { get; set; }
        public string TerminalImei { get; set; }
        public int RoleId { get; set; }
        public int UserId { get; set; }
        public string UserSession { get; set; }
        public int OrganizationId { get; set; }
    }

    public class AddFeedbackInfo
    {
        public class Request : RequestModel
        {
            public string FeedbackTitle { get; set; }
            public string FeedbackContent { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public FeedbackInfo Data { get; set; }
        }
    }

    public class AddMaterialInfo
    {
        public class Request : RequestModel
        {
            public MaterialInfo Material { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public MaterialInfo Data { get; set; }
        }
    }

    public class AddMenuInfo
    {
        public class Request : RequestModel
        {
            public MenuInfo Menu { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public MenuInfo Data { get; set; }
        }
    }

    public class DelClaimInfo
    {
        public class Request : RequestModel
        {
            /// <summary>
            /// Both ClaimId and ClaimGuid are sent; whichever one is left unset goes out as 0 or
            /// null.
            /// </summary>
            public int ClaimId { get; set; }
            public string ClaimGuid { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
        }
    }

    public class DelMaterialInfo
    {
        public class Request : RequestModel
        {
            /// <summary>
            /// Uses the string form of a MaterialId; each caller sends exactly one id.
            /// </summary>
            public string MaterialIdGroup { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
        }
    }

    public class DelMenuInfo
    {
        public class Request : RequestModel
        {
            /// <summary>
            /// MenuIdGroup is a single string rather than a list, like MaterialIdGroup in
            /// DelMaterialInfo.
            /// </summary>
            public string MenuIdGroup { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
        }
    }

    public class GetClaimInfo
    {
        public class Request : RequestModel
        {
            public int ClaimId { get; set; }
            public string FoodMethodCode { get; set; }
            public string FoodTypeCode { get; set; }
            /// <summary>
            /// PageNum counts from 1 in the claim paging.
            /// </summary>
            public int PageSize { get; set; }
            public int PageNum { get; set; }
            public int YearMonth { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            /// <summary>
            /// The count field is DataCount here and in the material and menu responses, but
            /// TotalCount in the feedback, knowledge and message responses. Code reading totals
            /// must use the name of the matching class.
            /// </summary>
            public int DataCount { get; set; }
            public List<ClaimInfo> Data { get; set; }
        }
    }

    public class GetClaimReportInfo
    {
        public class Request : RequestModel
        {
            public string LocationType { get; set; }
            public string LocationCode { get; set; }
            public int PageSize { get; set; }
            public int PageNum { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            /// <summary>
            /// This response carries no count; it returns Locations alongside Claims instead of a
            /// single Data list.
            /// </summary>
            public List<LocationInfo> Locations { get; set; }
            public List<ClaimInfo> Claims { get; set; }
        }
    }

    public class GetFeedbackInfo
    {
        public class Request : RequestModel
        {
            public int PageSize { get; set; }
            public int PageNum { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public int TotalCount { get; set; }
            public List<FeedbackInfo> Data { get; set; }
        }
    }

    public class GetKwCategoryInfo
    {
        public class Request : RequestModel
        {
            public string WebsiteCode { get; set; }
            public int ParentCategoryId { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public List<KnowledgeCategoryInfo> Data { get; set; }
        }
    }

    public class GetKwInfo
    {
        public class Request : RequestModel
        {
            public string WebsiteCode { get; set; }
            public int WebCategoryId { get; set; }
            public int WebContentId { get; set; }
            public int PageSize { get; set; }
            public int PageNum { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public int TotalCount { get; set; }
            public List<KnowledgeInfo> Data { get; set; }
        }
    }

    public class GetMaterialInfo
    {
        /// <summary>
        /// The material list sets only OrganizationId, PageSize 10 and PageNum on this request.
        /// MaterialId, MaterialTypeCode and MaterialKeyword go out as 0 or null.
        /// </summary>
        public class Request : RequestModel
        {
            public int MaterialId { get; set; }
            public string MaterialTypeCode { get; set; }
            public int PageSize { get; set; }
            public int PageNum { get; set; }
            public string MaterialKeyword { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public int DataCount { get; set; }
            public List<MaterialInfo> Data { get; set; }
        }
    }

    public class GetMenuInfo
    {
        public class Request : RequestModel
        {
            public int MenuId { get; set; }
            public string FoodMethodCode { get; set; }
            public string MenuTypeCode { get; set; }
            public int PageSize { get; set; }
            public int PageNum { get; set; }
            public string MenuKeyword { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public int DataCount { get; set; }
            public List<MenuInfo> Data { get; set; }
        }
    }

    public class GetMsgInfo
    {
        public class Request : RequestModel
        {
            public int PageSize { get; set; }
            public int PageNum { get; set; }
            public int StartId { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public int TotalCount { get; set; }
            public List<MessageInfo> Data { get; set; }
        }
    }

    public class RegTerminalInfo
    {
        public class Request : RequestModel
        {
            public TerminalInfo Terminal { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
        }
    }

    /// <summary>
    /// Callers compare ResultNum with (int)EnumResult.Success and show ResultDesc as a toast for
    /// any other value. The response's Data is not read in that case.
    /// </summary>
    public class ResultInfo
    {
        public int ResultNum { get; set; }
        public string ResultDesc { get; set; }
    }

    public class UpdateClaimInfo
    {
        public class Request : RequestModel
        {
            public ClaimInfo Claim { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public int ShowConfirm { get; set; }
            public string ConfirmDesc { get; set; }
            public ClaimInfo Data { get; set; }
        }
    }

    public class UpdateMaterialInfo
    {
        public class Request : RequestModel
        {
            public MaterialInfo Material { get; set; }
        }
        public class Response
        {
            public ResultInfo Result { get; set; }
            public MaterialInfo Data { get; set; }
        }
    }
}
