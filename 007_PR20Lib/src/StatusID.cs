/*
 * Holds two groups of integer codes under the MT_ and ST_ prefixes. They are plain constants with
 * no lookup or validation, so any int can be passed where one is expected.
 */
namespace PR20_Lib
{
    public class StatusID
    {
        /// <summary>
        /// MT_ values run from 0 to 21 with no gaps, so a new code added at the end takes 22.
        /// </summary>
        public const int MT_RT = 0;
        public const int MT_ALARM = 1;
        public const int MT_STATUS = 2;
        public const int MT_HIST = 3;
        public const int MT_EVENT = 4;
        public const int MT_REPORT = 5;
        public const int MT_CFG = 6;
        public const int MT_AI = 7;
        public const int MT_DI = 8;
        public const int MT_MATH = 9;
        public const int MT_AO = 10;
        public const int MT_DO = 11;
        public const int MT_TIMER = 12;
        public const int MT_CLK = 13;
        public const int MT_MSGCFG = 14;
        public const int MT_DISP = 15;
        public const int MT_INSTRU = 16;
        public const int MT_SECUR = 17;
        public const int MT_SYS = 18;
        public const int MT_BATCH = 19;
        public const int MT_PRINT = 20;
        public const int MT_CUST_PG = 21;

        /// <summary>
        /// ST_ values restart at 0 and reuse MT_ numbers, so a bare int is only meaningful if the
        /// caller knows which group it belongs to.
        /// </summary>
        public const int ST_DI = 0;
        public const int ST_DO = 1;
        public const int ST_AO = 2;
        public const int ST_CONT = 3;
        public const int ST_TOLZ = 4;
    }
}
