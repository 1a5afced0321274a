/*
 * Kind of a gold-coin change, cast to ServerMag.GoldExchange's trans_type (1: cash, 2: gold
 * coins). Both are gold-coin changes, whose amount GoldExchange sends from NewAddCoinNumSevel;
 * the direction goes with GoldExchange's second argument.
 */
public enum LXChange
{
    收入 = 2, //增加金币
    支出 = 2  //减少金币
}
