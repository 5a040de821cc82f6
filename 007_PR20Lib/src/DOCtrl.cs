/*
 * Drives one digital output tag set by Init. SetDOProcess writes 1 or 0 straight into the tag, and
 * UpdateDO copies DOBuf into it unless DOBuf is negative. ClearDOProcess resets DOBuf to -1, which
 * makes UpdateDO do nothing.
 */
using DataStore;

namespace PR20_Lib
{
    public class DOCtrl
    {
        public sbyte DOBuf = -1;
        private TagData pTag = null;
        public DOCtrl()
        {
        }
        public void Init( TagData pDO )
        {
            pTag = pDO;
        }
        public void ClearDOProcess()
        {
            DOBuf = -1;
        }
        public void SetDOProcess( bool On )
        {
            if( On==true )
                pTag.ValueDouble = 1;
            else
                pTag.ValueDouble = 0;
        }
        public void UpdateDO()
        {
            if( DOBuf<0 )
                return;

            pTag.ValueDouble = DOBuf;
        }
    }
}
