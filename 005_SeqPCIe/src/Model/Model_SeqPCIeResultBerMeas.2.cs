/*
 * Holds the result parameters of the BER measurement: a progress value, a pass/fail judgement, and
 * BER, error count and transferred bit count. Each parameter registers a callback that clears it
 * when the "OperationBitrate" parameter of the "SeqPCIe" model changes, so results from the old
 * bitrate are not shown. Except for progress, that clearing is skipped while
 * `Models.IsSynchronizingModelWithUnit()` is true. The three count parameters share one SCPI set
 * command and differ only by their query argument.
 */
using SeqPCIe.Properties;
using Framework;
using Framework.Param;

namespace SeqPCIe.Model
{
    class Model_SeqPCIeResultBerMeas : ModelBase
    {
        #region Constructor
        public Model_SeqPCIeResultBerMeas( string key )
            : base( /* isSingleton = */ true, SyncType.Shared, key )
        {
            // 進捗度
            ParamBase param;
            param = new ParamULong( "ProgressBerMeasurement", 0, 100, 0, 1 );
            // Progress is reset on any bitrate change, even during unit synchronisation, unlike
            // the other parameters below.
            param.SetDependentParamChanged( (pb, model, key_m, targetUnit) =>
            {
                // 操作対象ビットレートが変更になった場合
                if ( ( model == "SeqPCIe" ) && ( key_m == "OperationBitrate" ) )
                {
                    var pa = (ParamULong)pb;
                    pa.SetValue( 0 );

                    // Returning true reports that this callback handled the change; every other
                    // model/key pair returns false and leaves the value as it is.
                    return true;
                }

                return false;
            } );
            Add( param );

            // BERテスト判定結果
            param = new ParamString( "BerMeasurementJudge", "---" );
            param.SetDependentParamChanged( (pb, model, key_m, targetUnit) =>
            {
                // 操作対象ビットレートが変更になった場合
                if ( ( model == "SeqPCIe" ) && ( key_m == "OperationBitrate" ) )
                {
                    // During synchronisation with the unit the value is left alone, so that a
                    // judgement read back from the unit is not cleared.
                    if ( Models.IsSynchronizingModelWithUnit() == false )
                    {
                        var pa = (ParamString)pb;
                        pa.SetBackgroundColor( System.Drawing.Color.White );
                        pa.SetText( "---" );

                        return true;
                    }
                }

                return false;
            } );
            // Runs whenever this parameter's own value changes: text equal to the Pass enum name
            // gives light green, the Fail name gives red, and any other text, such as "---", gives
            // white.
            param.SetSelfDependentParamChanged( (pb, targetUnit) =>
            {
                if ( pb.ToString() == StateBase.BERResultPassFail.Pass.ToString() ) { ( (ParamString)pb ).SetBackgroundColor( System.Drawing.Color.LightGreen ); }
                else if ( pb.ToString() == StateBase.BERResultPassFail.Fail.ToString() ) { ( (ParamString)pb ).SetBackgroundColor( System.Drawing.Color.Red ); }
                else { ( (ParamString)pb ).SetBackgroundColor( System.Drawing.Color.White ); }
            } );
            Add( param );

            // BERテスト結果：BER
            param = new ParamString( "BerMeasurementBer", "-------" );
            // BER, error count and bit count all use ":CALC:DATA:EAL"; only the quoted query
            // argument set on the next line selects which total is returned.
            param.SetScpiSetCommandFormat( ParamBase.ScpiCmdType.SET, ParamBase.ModType.SQE, ":CALC:DATA:EAL" );
            param.SetScpiQueryCommandArg( @"""CURR:ER:TOT""" );
            param.SetDependentParamChanged( (pb, model, key_m, targetUnit) =>
            {
                // 操作対象ビットレートが変更になった場合
                if ( ( model == "SeqPCIe" ) && ( key_m == "OperationBitrate" ) )
                {
                    if ( Models.IsSynchronizingModelWithUnit() == false )
                    {
                        // Resets to the same "-------" placeholder used as the initial value, so a
                        // cleared result looks like one never measured.
                        pb.SetText( "-------" );

                        return true;
                    }
                }

                return false;
            } );
            Add( param );

            // BERテスト結果：Error Count
            param = new ParamString( "BerMeasurementEc", "-------" );
            param.SetScpiSetCommandFormat( ParamBase.ScpiCmdType.SET, ParamBase.ModType.SQE, ":CALC:DATA:EAL" );
            param.SetScpiQueryCommandArg( @"""CURR:EC:TOT""" );
            param.SetDependentParamChanged( (pb, model, key_m, targetUnit) =>
            {
                // 操作対象ビットレートが変更になった場合
                if ( ( model == "SeqPCIe" ) && ( key_m == "OperationBitrate" ) )
                {
                    if ( Models.IsSynchronizingModelWithUnit() == false )
                    {
                        pb.SetText( "-------" );

                        return true;
                    }
                }

                return false;
            } );
            Add( param );

            // BERテスト結果：Transfer Bit Count
            param = new ParamString( "BerMeasurementBits", "-------" );
            param.SetScpiSetCommandFormat( ParamBase.ScpiCmdType.SET, ParamBase.ModType.SQE, ":CALC:DATA:EAL" );
            param.SetScpiQueryCommandArg( @"""CURR:CC:TOT""" );
            param.SetDependentParamChanged( (pb, model, key_m, targetUnit) =>
            {
                // 操作対象ビットレートが変更になった場合
                if ( ( model == "SeqPCIe" ) && ( key_m == "OperationBitrate" ) )
                {
                    if ( Models.IsSynchronizingModelWithUnit() == false )
                    {
                        pb.SetText( "-------" );

                        return true;
                    }
                }

                return false;
            } );
            Add( param );
        }
        #endregion // Constructor
    }
}
