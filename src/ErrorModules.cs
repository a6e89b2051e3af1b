/// <summary>
/// Error codes the pay info reply may carry.
/// </summary>
public enum ErrorModules
{
    ITEM_IS_NOT_ENOUGH = 20001,
    ORDER_STATUS_ERROR = 20002,
    ITEM_NOT_ENOUGH = 20003,
    EXCHNAGE_FAILD = 20004,
    REGION_PARM_FORMAT_ERROR = 20005,
    PARAM_ERROR = 20006,
    VERIFY_FAIL = 20007
}
