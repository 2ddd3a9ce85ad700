-- DARDC, DADetalleRdc, DAContenidoRDC.

-- Cod_Rdc 0 makes a new RDC under a generated key; a stored key updates that RDC. Returns the key.
CREATE FUNCTION sp_insertRDC("Cod_Rdc" int, "Cod_Sol" int, "Asunto_Rdc" text, "Tip_Cam" int,
    "Desc_Cam" text, "Imp_Cam" text, "Mot_Cam" text, "Fec_Pase" timestamp, "Cod_Cla" int,
    "Cod_Sati" int, "Cond_Prev" text, "Cam_Cont_Oper" text, "Cam_Dba" text, "Cam_Sop_Tec" text,
    "Cam_Ing_Sist" text, "Act_Pos_Cam" text, "Plan_Vue_Atras" text, "Man_Tec" text,
    "Man_Usu" text, "Pru_Unit" text, "Doc_Otro" text, "Est_Rdc" int, "Cod_CCNN" int,
    "Cod_JP" int, "Cod_JQA" int, "Cod_Desa" int, "Cod_AQA" int, "Cod_Usu" int, "NroIter" int,
    "usuario_creacion" int, "usuario_modificacion" int, "fecha_creacion" timestamp,
    "fecha_modificacion" timestamp)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE rdc SET Cod_Sol = "Cod_Sol", Asunto_Rdc = "Asunto_Rdc", Tip_Cam = "Tip_Cam",
        Desc_Cam = "Desc_Cam", Imp_Cam = "Imp_Cam", Mot_Cam = "Mot_Cam", Fec_Pase = "Fec_Pase",
        Cod_Cla = "Cod_Cla", Cod_Sati = "Cod_Sati", Cond_Prev = "Cond_Prev",
        Cam_Cont_Oper = "Cam_Cont_Oper", Cam_Dba = "Cam_Dba", Cam_Sop_Tec = "Cam_Sop_Tec",
        Cam_Ing_Sist = "Cam_Ing_Sist", Act_Pos_Cam = "Act_Pos_Cam", Plan_Vue_Atras = "Plan_Vue_Atras",
        Man_Tec = "Man_Tec", Man_Usu = "Man_Usu", Pru_Unit = "Pru_Unit", Doc_Otro = "Doc_Otro",
        Est_Rdc = "Est_Rdc", Cod_CCNN = "Cod_CCNN", Cod_JP = "Cod_JP", Cod_JQA = "Cod_JQA",
        Cod_Desa = "Cod_Desa", Cod_AQA = "Cod_AQA", Cod_Usu = "Cod_Usu", NroIter = "NroIter",
        usuario_modificacion = sp_insertRDC.usuario_modificacion,
        fecha_modificacion = sp_insertRDC.fecha_modificacion
    WHERE Cod_Rdc = "Cod_Rdc"
    RETURNING Cod_Rdc INTO clave;
    IF clave IS NULL THEN
        INSERT INTO rdc (Cod_Sol, Asunto_Rdc, Tip_Cam, Desc_Cam, Imp_Cam, Mot_Cam, Fec_Pase, Cod_Cla,
            Cod_Sati, Cond_Prev, Cam_Cont_Oper, Cam_Dba, Cam_Sop_Tec, Cam_Ing_Sist, Act_Pos_Cam,
            Plan_Vue_Atras, Man_Tec, Man_Usu, Pru_Unit, Doc_Otro, Est_Rdc, Cod_CCNN, Cod_JP,
            Cod_JQA, Cod_Desa, Cod_AQA, Cod_Usu, NroIter, usuario_creacion, usuario_modificacion,
            fecha_creacion, fecha_modificacion)
        VALUES ("Cod_Sol", "Asunto_Rdc", "Tip_Cam", "Desc_Cam", "Imp_Cam", "Mot_Cam", "Fec_Pase",
            "Cod_Cla", "Cod_Sati", "Cond_Prev", "Cam_Cont_Oper", "Cam_Dba", "Cam_Sop_Tec",
            "Cam_Ing_Sist", "Act_Pos_Cam", "Plan_Vue_Atras", "Man_Tec", "Man_Usu", "Pru_Unit",
            "Doc_Otro", "Est_Rdc", "Cod_CCNN", "Cod_JP", "Cod_JQA", "Cod_Desa", "Cod_AQA",
            "Cod_Usu", "NroIter", sp_insertRDC.usuario_creacion, sp_insertRDC.usuario_modificacion,
            sp_insertRDC.fecha_creacion, sp_insertRDC.fecha_modificacion)
        RETURNING Cod_Rdc INTO clave;
    END IF;
    RETURN clave;
END
$$;

-- Removes the RDC's detail rows, so that IngresoRDC writes them afresh.
CREATE FUNCTION sp_deleteRDC("Cod_Rdc" int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM detalle_rdc WHERE Cod_Rdc = "Cod_Rdc"
$$;

-- Without @Cod_Rdc (DADetalleRdc.Insert) the row goes under the next RDC number.
CREATE FUNCTION sp_insertDetalleRdc("Cod_Fue" int, "Version" int, "Ruta_Origen" text,
    "Fec_Fue" timestamp, "Desc_Cam_Fue" text, "Cod_Rdc" int DEFAULT NULL)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO detalle_rdc (Cod_Rdc, Cod_Fue, Version, Ruta_Origen, Fec_Fue, Desc_Cam_Fue)
    VALUES (coalesce("Cod_Rdc", nextval(pg_get_serial_sequence('rdc', 'cod_rdc'))::int),
        "Cod_Fue", "Version", "Ruta_Origen", "Fec_Fue", "Desc_Cam_Fue")
$$;

-- The RDCs in which @Cod_Usu takes part as any of its people; @Cod_Usu or @Cod_Rdc 0 gives all.
CREATE FUNCTION sp_ObtenerTodosLogueados("Cod_Usu" int, "Cod_Rdc" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM rdc
    WHERE ("Cod_Usu" = 0 OR "Cod_Usu" IN (Cod_CCNN, Cod_JP, Cod_JQA, Cod_Desa, Cod_AQA, Cod_Usu))
      AND ("Cod_Rdc" = 0 OR Cod_Rdc = "Cod_Rdc")
    ORDER BY Cod_Rdc
$$;

-- The QA hand-off date is the server's now().
CREATE FUNCTION sp_ActualizarFechaEnvioQA("Cod_Rdc" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE rdc SET Fec_Env_QA = now() WHERE Cod_Rdc = "Cod_Rdc"
$$;
