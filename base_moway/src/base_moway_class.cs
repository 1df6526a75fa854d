using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace base_moway {
    public partial class base_moway_class {
        #region Variables

        // Defines
        const int WORDS_PROGRAM = 8192;
        /// <summary>
        /// 8192 program words and 256 EEPROM bytes set the buffer sizes. Records outside them end
        /// the read with error 2 or 3.
        /// </summary>
        const int BYTES_EEPROM = 256;

        // DLL imports
        [DllImport("mpusbapi.dll")]
        static extern uint _MPUSBGetDLLVersion();
        [DllImport("mpusbapi.dll")]
        static extern uint _MPUSBGetDeviceCount(string pVID_PID);
        [DllImport("mpusbapi.dll")]
        static unsafe extern void* _MPUSBOpen(uint instance, string pVID_PID, string pEP, uint dwDir, uint dwReserved);
        [DllImport("mpusbapi.dll")]
        static unsafe extern uint _MPUSBRead(void* handle, void* pData, uint dwLen, uint* pLength, uint dwMilliseconds);
        [DllImport("mpusbapi.dll")]
        static unsafe extern uint _MPUSBWrite(void* handle, void* pData, uint dwLen, uint* pLength, uint dwMilliseconds);
        [DllImport("mpusbapi.dll")]
        static unsafe extern uint _MPUSBReadInt(void* handle, void* pData, uint dwLen, uint* pLength, uint dwMilliseconds);
        [DllImport("mpusbapi.dll")]
        static unsafe extern bool _MPUSBClose(void* handle);

        // USB pipe (input/output) related:
        unsafe void* myOutPipe;
        unsafe void* myInPipe;
        // VID/PID of the device that we're trying to connect to:
        private string vid_pid_norm = "vid_04d8&pid_0011";
        private string out_pipe = "\\MCHP_EP1";
        private string in_pipe = "\\MCHP_EP1";

        // Version
        public int VersionMayor;
        public int VersionMinor;
        public int VersionRevision;

        // Reading a text file lineAsText
        private string num_bytes;
        private String direccion;
        private String tipo;
        private String checksum;

        // Variables de conversion hex a int
        private static ushort[] programa = null;
        private static byte[] datos = null;
        private static ushort[] palabra = null;

        // Variables de comprobar codigo
        private static ushort[] programaAux = null;
        private static byte[] datosAux = null;
        private static ushort[] palabraAux = null;
        #endregion

        #region Functions
        /// <summary>
        /// Both pipes name the same endpoint string; the dwDir argument (0 write, 1 read) is what
        /// separates them. Instance 0 opens the first matching device.
        /// </summary>
        unsafe private void OpenPipes() {
            // vid_pid: the identifier of the device with which we are trying to connect:
            // device instance ID to open ... we have only one, so...
            uint InstanceId = 0;

            // For this HID device, use "\\MCHP_EP1" (module definition in the firmware)
            // and use only one type of pipe (IN, OUT)

            // output pipe:
            myOutPipe = _MPUSBOpen(
                InstanceId,
                vid_pid_norm,
                out_pipe,
                // MP_WRITE = 0:
                0,
                0
            );

            // input pipe:
            myInPipe = _MPUSBOpen(
                InstanceId,
                vid_pid_norm,
                in_pipe,
                // MP_READ = 1:
                1,
                0
            );
        }
        unsafe private void ClosePipes() {
            // Close device
            _MPUSBClose(myOutPipe);
            _MPUSBClose(myInPipe);
        }
        unsafe private void SendPacket(byte* SendData, uint SendLength) {
            // EP OUT --- Send info to Device (PC)
            uint USBDataTransferred;
            // The write waits up to 5 seconds. Its result and the transferred count are not passed
            // back to the caller.
            uint dwMilliseconds = 5000;  // Wait 5 seconds for result

            _MPUSBWrite(
                myOutPipe,
                (void*)SendData,
                SendLength,
                &USBDataTransferred,
                dwMilliseconds);
        }
        unsafe private void ReceivePacket(byte* ReceiveData, uint* ReceiveLength) {
            // EP IN --- Receive info (REPORTS) from our device (PC)
            uint USBDataTransferred;
            uint dwMilliseconds = 5000;
            // ReceiveLength is in/out: on entry it holds the buffer capacity, and _MPUSBRead
            // overwrites it with the byte count received.
            uint nBytesMax = *ReceiveLength;

            _MPUSBRead(
                myInPipe,
                (void*)ReceiveData,
                nBytesMax,
                ReceiveLength,
                dwMilliseconds);
        }
        private uint GetDeviceCount(string Vid_Pid) {

            uint nDevicesAttached = _MPUSBGetDeviceCount(Vid_Pid);

            // return number of devices..
            return nDevicesAttached;
        }
        private int lectorHex(string s)
        {
            // The buffers are allocated again on every read, so words and bytes the file does not
            // mention stay 0. They are static and shared by all instances.
            programa = new ushort[base_moway_class.WORDS_PROGRAM];
            datos = new byte[base_moway_class.BYTES_EEPROM];
            palabra = new ushort[1];

            StreamReader file = File.OpenText(s);
            String lineAsText;
            while ((lineAsText = file.ReadLine()) != null)
            {
                // The first nonzero code from traducir stops the read and is returned. The file is
                // closed on every return path. A line too short or not hex to be read is refused as 1.
                int aux;
                try { aux = traducir(lineAsText); }
                catch (SystemException) { aux = 1; }
                if (aux == 0) { }
                else if (aux == 1)
                {
                    file.Close();
                    return 1;
                }
                else if (aux == 2)
                {
                    file.Close();
                    return 2;
                }
                else if (aux == 3)
                {
                    file.Close();
                    return 3;
                }
                else if (aux == 4)
                {
                    file.Close();
                    return 4;
                }
                else if (aux == 10)
                {
                    file.Close();
                    return 10;
                }
                else if (aux == 44)
                {
                    file.Close();
                    return 44;
                }
            }
            file.Close();
            return 0;
        }
        private int traducir(String linea)
        {
            // The end-of-file record returns 10. Soft_load accepts the file only on this code, so
            // a file without it is rejected even when every line parsed.
            if (linea.Equals(":00000001FF")) return 10;
            if (linea[0].Equals(':'))
            {
                num_bytes = linea.Substring(1, 2);
                direccion = linea.Substring(3, 4);
                tipo = linea.Substring(7, 2);
                checksum = linea.Substring(linea.Length - 2, 2);

                // comprobarChecksum reads the checksum field set just above, so these assignments
                // must come first.
                if (!this.comprobarChecksum(linea)) return 4;

                // Type 04 (extended linear address) lines are accepted and skipped. Types 02, 03
                // and 05 abort the read with 44.
                if (tipo == "04") return 0;
                if (tipo == "02" || tipo == "03" || tipo == "05") return 44;
                if (tipo == "00")
                {
                    byte[] word = new Byte[4];
                    byte[] by = new Byte[2];
                    // The record address counts bytes, while programa is indexed by 16-bit word,
                    // so address 0x0010 becomes word 8.
                    int dir = ushort.Parse(direccion, System.Globalization.NumberStyles.AllowHexSpecifier) / 2;
                    int bytes = ushort.Parse(num_bytes, System.Globalization.NumberStyles.AllowHexSpecifier);

                    char[] caracteres = linea.ToCharArray();
                    // Byte addresses from 4224*4 (16896, 0x4200) upward go to the EEPROM buffer.
                    // Word index 8448 maps to datos[0], so byte address 0x4210 (word 8456) lands
                    // in datos[8].
                    if (dir * 2 >= 4224 * 4)
                    {
                        // Los bytes de datos (direccion superior a 4224*4)
                        for (int cont = 0; cont < bytes / 2; cont++)
                        {
                            by[0] = (byte)caracteres[9 + cont * 4];
                            by[1] = (byte)caracteres[10 + cont * 4];
                            String hex = System.Text.Encoding.ASCII.GetString(by);
                            try
                            {
                                datos[dir - 8448 + cont] = byte.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier);
                            }
                            catch (System.IndexOutOfRangeException)
                            {
                                return 3;
                            }
                        }
                    }
                    else
                    {
                        // Los bytes de programa
                        for (int cont = 0; cont < bytes / 2; cont++)
                        {
                            // Intel HEX stores each word low byte first, so the four hex
                            // characters are swapped into high-then-low order before parsing; for
                            // example "8C30" becomes "308C", giving 0x308C.
                            word[2] = (byte)caracteres[9 + cont * 4];
                            word[3] = (byte)caracteres[10 + cont * 4];
                            word[0] = (byte)caracteres[11 + cont * 4];
                            word[1] = (byte)caracteres[12 + cont * 4];
                            String hex = System.Text.Encoding.ASCII.GetString(word);
                            try
                            {
                                programa[dir + cont] = ushort.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier);
                            }
                            catch (System.IndexOutOfRangeException)
                            {
                                // Address 400E gives word index 0x2007, which is past the
                                // 8192-word buffer. That word is dropped without failing; any
                                // other out-of-range program word aborts with 2.
                                if (direccion == "400E")
                                {
                                    //Es el config 2 --> IGNORAR
                                }
                                else
                                {
                                    return 2;
                                }
                            }
                        }
                    }
                    return 0;
                }
            }
            else return 1;
            return 1;
        }
        private bool comprobarChecksum(String linea)
        {
            int check = ushort.Parse(checksum, System.Globalization.NumberStyles.AllowHexSpecifier);
            int sum = 0;
            // This counts the hex byte pairs between ':' and the checksum. The Length-3 excludes
            // the colon and the checksum's two characters.
            for (int cont = 0; cont < (linea.Length - 3) / 2; cont++)
            {
                sum += (ushort.Parse(linea.Substring(cont * 2 + 1, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
            }
            // This is the two's complement of the low byte of the sum. For ":00000001FF" the sum
            // is 1, so 256-1 gives 0xFF. A sum that is a multiple of 256 wraps to 0.
            sum = (byte)(256 - sum);
            if (sum == check) return true;
            return false;
        }
        private int verificacion()
        {
            // Return codes: 1 for a program word mismatch, 2 for EEPROM, 3 for the configuration
            // word, and 0 when everything matches.
            for (int cont = 0; cont < base_moway_class.WORDS_PROGRAM; cont++)
            {
                if (programa[cont] != programaAux[cont]) return 1;
            }

            for (int cont = 0; cont < base_moway_class.BYTES_EEPROM; cont++)
            {
                if (datos[cont] != datosAux[cont]) return 2;
            }

            if (palabra[0] != palabraAux[0]) return 3;

            // Check de fusiones
            if (palabra[0] != 0x3FB1 && palabra[0] != 0x3FB5) return 5;

            return 0;
        }
        #endregion

        #region Llamadas desde C#
        public int Batt_monitor()
        {
            /*
             * Funcion que se encarga del control del Robot Moway para obtener el nivel de la bateria
             * 
             * Salidas:
             *     101 --> No se ha encontrado el grabador
             *   Resto --> Resultado de la comprobacion de la bateria
             * 
             */
            // Declaro las variables a utilizar
            int error;

            /*
             * 
             * Primera parte
             *      Comprobacion del grabador => Verificar Pipes
             * 
             */
            // Encontrar el grabador
            uint numDevices = GetDeviceCount(vid_pid_norm);
            if (numDevices != 0) OpenPipes();
            else
            {
                // No se ha encontrdo el grabador --> Error
                return 101;
            }

            // El grabador esta conectado
            error = probarGrabador();
            // Only a probe result of 1 counts as the programmer being absent. Any other value
            // continues to the battery check.
            if (error == 1)
            {
                // El grabador esta desconectado
                ClosePipes();
                return 101;
            }

            /*
             *
             * Segunda parte
             *      Comprobacion del robot => Monitorizar
             * 
             */

            error = this.Batt_check();
            // The Batt_check result is passed through unchanged after the pipes are closed.
            ClosePipes();
            return error;
        }
        
        public int Soft_load(String FileName)
        {
            /*
             * Funcion que se encarga de la grabacion y la verificacion  de un robot Moway
             * 
             * Entradas:
             *       FileName: El nombre del archivo con su direccion
             * 
             * Salidas:
             *       0 --> Codigo correctamente grabado
             *       1 --> Error de lectura del archivo
             *       2 --> Error de grabado
             *       3 --> Error de verificacion
             *     101 --> El grabador esta desconectado
             *     102 --> El robot esta desconectado
             *     103 --> El programa Moway esta en uso
             * 
             */
            // Declaro las variables a utilizar
            int error;

            // Encontrar el grabador
            uint numDevices = GetDeviceCount(vid_pid_norm);

            // Comprobar que el programa Moway no esta en uso
            bool ok = this.check_program();
            if (!ok)
            {
                return 103;
            }

            /*
             * 
             * Primera parte
             *      Comprobacion del grabador => Verificar Pipes
             * 
             */
            if (numDevices != 0) OpenPipes();
            else
            {
                // No se ha encontrdo el grabador --> Error
                return 101;
            }

            // El grabador esta conectado
            error = probarGrabador();
            if (error == 1)
            {
                // El grabador esta desconectado
                ClosePipes();
                return 101;
            }

            /*
             * 
             * Segunda parte
             *      Comprobacion del robot => Monitorizar
             * 
             */

            if (Moway_monitor() != 1)
            {
                ClosePipes();
                return 102;
            } //El robot esta desconectado

            // En caso de que tarde mucho en recibir la respuesta por parte del robot
            if (Moway_monitor() != 1)
            {
                ClosePipes();
                return 102;
            }

            /*
             * 
             * Tercera parte
             *      Programar robot --> Lectura de un archivo
             * 
             */
            // Lectura de un archivo
            error = lectorHex(FileName);
            // Every code from lectorHex except 10 is collapsed into 1, so the caller cannot tell
            // which line rule failed.
            if (error != 10)
            {
                // En caso de haber un error en la lectura del archivo
                ClosePipes();
                return 1;
            }

            /*
             * 
             * Cuarta parte
             *      Grabacion del archivo (c) sobre el pic. Observar si esta en modo boot
             * 
             */
            error = grabarPic();
            if (error != 0)
            {
                // En caso de haber un error en el grabado ej: No se ha encontrado el gestor de arranque
                ClosePipes();
                return 2; // Error de grabacion
            }

            /*
             *
             * Quinta parte
             *      Comprobacion --> Verificar si esta todo correcto
             * 
             */
            error = verificarPic();
            if (error != 0)
            {
                // Error en verificacion
                ClosePipes();
                return 3;
            }

            ClosePipes();
            return 0;
        }
        private bool check_program()
        {
            /*
            *            Verificación de la existencia del programa Moway en la memoria
            *                      
            *            Salida:
            *                  True:   No hay ninguna instancia activa del programa Moway
            *                  False:  El programa Moway esta siendo usado en estos instantes
            *              
            *             
            */
            int cont = 0;
            Process[] ListaProces = Process.GetProcesses();
            for (int c = 0; c < ListaProces.Length; c++)
            {
                // Mono reads the name when first asked, so a process that has ended since the list
                // was taken throws; it is skipped.
                try { _ = ListaProces[c].ProcessName; } catch (InvalidOperationException) { continue; }
                // Compara si el programa seleccionado es el mismo
                if (ListaProces[c].ProcessName.Length >= 5)
                {
                    // The comparison is case-sensitive on the first five characters. The length
                    // check keeps the five index lookups inside the name.
                    bool esMoway = (ListaProces[c].ProcessName[0] == System.Convert.ToChar("M") &&
                        ListaProces[c].ProcessName[1] == System.Convert.ToChar("o") &&
                        ListaProces[c].ProcessName[2] == System.Convert.ToChar("w") &&
                        ListaProces[c].ProcessName[3] == System.Convert.ToChar("a") &&
                        ListaProces[c].ProcessName[4] == System.Convert.ToChar("y"));
                    if (esMoway == true)
                    {
                        cont = cont + 1;
                        return false;
                    }
                }
            }
            if (cont < 2) return true;
            return false;
        }
        #endregion

    }
}
