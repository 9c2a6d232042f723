// EasySDK's SSWSdkConfig rewrites each line below whose value it has.
NSString *umengAppKey = @"";
NSString *weixinAppId = @"";
NSString *weixinAppSecret = @"";
NSString *qqAppId = @"";
NSString *qqAppSecret = @"";
NSString *shareTitle = @"";
NSString *shareUrl = @"";
NSString *adsMogokey = @"";
