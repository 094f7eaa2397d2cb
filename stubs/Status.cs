// Stand-in for the Play services' Status type (namespace Com.Google.Android.Gms.Common.Api), named by GPGS_Library.cs.
namespace Com.Google.Android.Gms.Common.Api { public class Status { } }
