using System;

namespace TelvaRia.Net
{
    /// <summary>
    /// Every field is private, so managed code cannot read or set it. The struct only reserves the
    /// native layout behind RSET.pMVState, and field order and types must stay exactly as they are.
    /// </summary>
    public struct MV_HWSTATE
    {
        private int        nCPSwap;         	// Clock is swapped with the taps
        private UInt32       dwOSYN_CTL;			// Output sync control register

        private UInt32       dwADIO_CTL;				// A/D on/off control register
        private UInt32       dwADIO_OUT;			// A/D on/off directional control register

        private UInt32       dwCAM_CTL;             // Trigger control register
        private UInt32       dwCAM1_DLY;				// Trigger 1 delay
        private UInt32       dwCAM1_TIM;				// Trigger 1 width
        private UInt32       dwCAM2_DLY;				// Trigger 2 delay
        private UInt32       dwCAM2_TIM;				// Trigger 2 width

        private UInt32      dwSTRB_DLY; 				// Strobe delay
        private UInt32      dwSTRB_TIM;				// Strobe width

        /// <summary>
        /// CT1 is the prescaler for the hardware trigger timing and CT2 for the strobe timing.
        /// </summary>
        private UInt32      dwCT1_PSRC;			    // Clock division for Hardware Trigger
        private UInt32       dwCT2_PSRC;				// Clock division for Strobe

        /// <summary>
        /// H timing is counted in PCT clocks and V timing in lines.
        /// </summary>
        private UInt32      dwOSYNC_H;             // Output sync, H period. PCT Clocks
        private UInt32      dwOSYNC_HW;				// Output sync, H Width
        private UInt32      dwOSYNC_V;				// Output sync, V period
        private UInt32      dwOSYNC_VW;				// Output sync, V Width

        private UInt32   dwStrobePolarity;
        private UInt32   dwTriggerPolarity;

        private UInt32		dwIntegratePeriod;		// Contiuous mode integration time
        private UInt32	dwVTotal;
        private bool		bIntegrate;				// For output sync control

        private UInt32 dwRETRIG_DLY; // RExOFF programming for FREE ZONE

        /// <summary>
        /// The revision code sits in the upper 16 bits, so read it as dwActelRev &gt;&gt; 16.
        /// </summary>
        private UInt32 dwActelRev;	// Actel firmware revision code (dw >> 16)
        private UInt32 dwOSYNC_INTG;
    }
}
