-- DARDC, DADetalleRdc, DAContenidoRDC.
-- RDC states (Est_Rdc) that the lists below read: 1 registered, tentative (Tentativas);
-- 2 sent to QA (RDCQA); 3 content under QA review (ContenidoRDCQA); 4 in QA testing (PruebaQA);
-- 5 in user testing (PruebaUsuario).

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

CREATE FUNCTION sp_Auditoria_RDC("Cod_Rdc" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('rdc', "Cod_Rdc", sp_Auditoria_RDC.usuario_modificacion)
$$;

CREATE FUNCTION sp_ObtenerRDCPorEstado("Cod_Usu" int, "Cod_Rdc" int, "Estado" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM sp_ObtenerTodosLogueados("Cod_Usu", "Cod_Rdc")
    WHERE "Estado" = 0 OR Est_Rdc = "Estado"
    ORDER BY Cod_Rdc
$$;

-- The lists by state, of any user; @criterio is an RDC's key, 0 for all.
CREATE FUNCTION sp_ObtenerTodosRDCTentativas("criterio" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM sp_ObtenerRDCPorEstado(0, "criterio", 1)
$$;

CREATE FUNCTION sp_ObtenerTodosRDCQA("criterio" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM sp_ObtenerRDCPorEstado(0, "criterio", 2)
$$;

CREATE FUNCTION sp_ObtenerTodosContenidoRDCQA("criterio" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM sp_ObtenerRDCPorEstado(0, "criterio", 3)
$$;

CREATE FUNCTION sp_ObtenerTodosPruebaQA("criterio" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM sp_ObtenerRDCPorEstado(0, "criterio", 4)
$$;

CREATE FUNCTION sp_ObtenerTodosPruebaUsuario("criterio" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM sp_ObtenerRDCPorEstado(0, "criterio", 5)
$$;

-- @criterio is the request's key; it and @Cod_RDC 0 give all.
CREATE FUNCTION sp_ObtenerTodosRDC("criterio" int, "Cod_RDC" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM rdc
    WHERE ("criterio" = 0 OR Cod_Sol = "criterio") AND ("Cod_RDC" = 0 OR Cod_Rdc = "Cod_RDC")
    ORDER BY Cod_Rdc
$$;

CREATE FUNCTION sp_ObtenerUnoRDC("Cod_Rdc" int)
RETURNS SETOF rdc LANGUAGE sql AS $$
    SELECT * FROM rdc WHERE Cod_Rdc = "Cod_Rdc"
$$;

-- The columns IngresoRDC takes, with the source's name.
CREATE FUNCTION sp_ObtenerDetalleRDC("Cod_Rdc" int)
RETURNS TABLE (Cod_Rdc int, Cod_Fue int, Nom_Fue text, Version int, Ruta_Origen text,
    Fec_Fue timestamp, Desc_Cam_Fue text)
LANGUAGE sql AS $$
    SELECT d.Cod_Rdc, d.Cod_Fue, f.Nom_Fue, d.Version, d.Ruta_Origen, d.Fec_Fue, d.Desc_Cam_Fue
    FROM detalle_rdc d LEFT JOIN fuente f ON f.Cod_Fue = d.Cod_Fue
    WHERE d.Cod_Rdc = "Cod_Rdc"
    ORDER BY d.Cod_Fue
$$;

-- An RDC with its request and the names of its people, for the reports.
CREATE VIEW rdc_con_nombres AS
SELECT r.*, s.Desc_Cam AS Desc_Sol, s.Fec_Sol, s.Est_Sol,
    ccnn.Nombres AS Nom_CCNN, jp.Nombres AS Nom_JP, jqa.Nombres AS Nom_JQA,
    desa.Nombres AS Nom_Desa, aqa.Nombres AS Nom_AQA, usu.Nombres AS Nom_Usu
FROM rdc r
LEFT JOIN solicitud s ON s.Cod_Sol = r.Cod_Sol
LEFT JOIN usuario ccnn ON ccnn.UsuarioId = r.Cod_CCNN
LEFT JOIN usuario jp ON jp.UsuarioId = r.Cod_JP
LEFT JOIN usuario jqa ON jqa.UsuarioId = r.Cod_JQA
LEFT JOIN usuario desa ON desa.UsuarioId = r.Cod_Desa
LEFT JOIN usuario aqa ON aqa.UsuarioId = r.Cod_AQA
LEFT JOIN usuario usu ON usu.UsuarioId = r.Cod_Usu;

CREATE FUNCTION RDCReporte("Cod_Rdc" int)
RETURNS SETOF rdc_con_nombres LANGUAGE sql AS $$
    SELECT * FROM rdc_con_nombres WHERE Cod_Rdc = "Cod_Rdc"
$$;

CREATE FUNCTION RDCMails("Cod_Rdc" int)
RETURNS TABLE (UsuarioId int, Nombres text, Email text) LANGUAGE sql AS $$
    SELECT u.UsuarioId, u.Nombres, u.Email
    FROM rdc r JOIN usuario u
      ON u.UsuarioId IN (r.Cod_CCNN, r.Cod_JP, r.Cod_JQA, r.Cod_Desa, r.Cod_AQA, r.Cod_Usu)
    WHERE r.Cod_Rdc = "Cod_Rdc"
    ORDER BY u.Nombres
$$;

-- The RDCs created in the range, of @Cod_AQA (0: all analysts).
CREATE FUNCTION sp_ReporteHistorialRDCxAnalistaQA("Fecha_ini" timestamp, "Fecha_fin" timestamp, "Cod_AQA" int)
RETURNS SETOF rdc_con_nombres LANGUAGE sql AS $$
    SELECT * FROM rdc_con_nombres
    WHERE fecha_creacion BETWEEN "Fecha_ini" AND "Fecha_fin" AND ("Cod_AQA" = 0 OR Cod_AQA = "Cod_AQA")
    ORDER BY Nom_AQA, fecha_creacion
$$;

CREATE FUNCTION sp_ActualizarEstadoRDC("Cod_Rdc" int, "Est_Rdc" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE rdc SET Est_Rdc = "Est_Rdc" WHERE Cod_Rdc = "Cod_Rdc"
$$;

CREATE FUNCTION sp_ActualizarMotivoRDC("CodRDC" int, "Estado" int, "Motivo" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE rdc SET Est_Rdc = "Estado", Motivo = "Motivo" WHERE Cod_Rdc = "CodRDC"
$$;

CREATE FUNCTION sp_ActualizarAccionTomarRDC("CodRDC" int, "Accion_Tomar" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE rdc SET Accion_Tomar = "Accion_Tomar" WHERE Cod_Rdc = "CodRDC"
$$;

CREATE FUNCTION sp_ActualizarDatosRDC("Cod_Rdc" int, "Cod_AQA" int, "Cod_CCNN" int, "Cod_JP" int,
    "Cod_JQA" int, "Cod_Usu" int, "Cod_Desa" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE rdc SET Cod_AQA = "Cod_AQA", Cod_CCNN = "Cod_CCNN", Cod_JP = "Cod_JP", Cod_JQA = "Cod_JQA",
        Cod_Usu = "Cod_Usu", Cod_Desa = "Cod_Desa"
    WHERE Cod_Rdc = "Cod_Rdc"
$$;

CREATE FUNCTION sp_ActualizarPaseProduccion("Cod_Rdc" int, "Estado" int, "FechaPaseProduccion" timestamp,
    "AConsiderar" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE rdc SET Est_Rdc = "Estado", FechaPaseProduccion = "FechaPaseProduccion", AConsiderar = "AConsiderar"
    WHERE Cod_Rdc = "Cod_Rdc"
$$;

-- One pass row per RDC and type.
CREATE FUNCTION sp_ActualizarPaseRDC("Cod_Rdc" int, "Tipo" int, "Cambios" text, "Desc_Resultados" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO pase_rdc (Cod_Rdc, Tipo, Cambios, Desc_Resultados)
    VALUES ("Cod_Rdc", "Tipo", "Cambios", "Desc_Resultados")
    ON CONFLICT (Cod_Rdc, Tipo) DO UPDATE
    SET Cambios = EXCLUDED.Cambios, Desc_Resultados = EXCLUDED.Desc_Resultados
$$;

-- One evaluation per RDC and type.
CREATE FUNCTION sp_ActualizarEvaluacionRDC("tipoevaluacion" int, "rdc" int, "evaluacion" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO evaluacion_rdc (Cod_Rdc, TipoEvaluacion, Evaluacion)
    VALUES (sp_ActualizarEvaluacionRDC.rdc, sp_ActualizarEvaluacionRDC.tipoevaluacion,
        sp_ActualizarEvaluacionRDC.evaluacion)
    ON CONFLICT (Cod_Rdc, TipoEvaluacion) DO UPDATE SET Evaluacion = EXCLUDED.Evaluacion
$$;

-- The actions of the user's profile on the RDC, one row per RDC and profile.
CREATE FUNCTION sp_ActualizarAccionesRDCPorPerfil("UsuarioId" int, "Cod_Rdc" int, "Cambios" text,
    "Resultados" text, "Est_Resultados" int, "Ruta_Observaciones" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO accion_rdc (Cod_Rdc, PerfilId, Cambios, Resultados, Est_Resultados, Ruta_Observaciones)
    SELECT "Cod_Rdc", PerfilId, "Cambios", "Resultados", "Est_Resultados", "Ruta_Observaciones"
    FROM usuario WHERE UsuarioId = "UsuarioId"
    ON CONFLICT (Cod_Rdc, PerfilId) DO UPDATE
    SET Cambios = EXCLUDED.Cambios, Resultados = EXCLUDED.Resultados,
        Est_Resultados = EXCLUDED.Est_Resultados, Ruta_Observaciones = EXCLUDED.Ruta_Observaciones
$$;

CREATE FUNCTION sp_ObtenerAccionesRDCPorPerfil("UsuarioId" int, "Cod_RDC" int)
RETURNS SETOF accion_rdc LANGUAGE sql AS $$
    SELECT a.* FROM accion_rdc a JOIN usuario u ON u.PerfilId = a.PerfilId
    WHERE u.UsuarioId = "UsuarioId" AND a.Cod_Rdc = "Cod_RDC"
$$;

-- How many of the RDC's actions have no result state yet (null or 0); 0 when all are done.
CREATE FUNCTION sp_ValidarAccionesRDC("Cod_Rdc" int)
RETURNS int LANGUAGE sql AS $$
    SELECT count(*)::int FROM accion_rdc WHERE Cod_Rdc = "Cod_Rdc" AND coalesce(Est_Resultados, 0) = 0
$$;

-- 1 when the range is in order and does not start before the day the RDC was created, else 0.
CREATE FUNCTION sp_Validar_Rangos_Fechas("Cod_Rdc" int, "Fec_ini" timestamp, "Fec_fin" timestamp)
RETURNS int LANGUAGE sql AS $$
    SELECT count(*)::int FROM rdc
    WHERE Cod_Rdc = "Cod_Rdc" AND "Fec_ini" <= "Fec_fin" AND "Fec_ini"::date >= fecha_creacion::date
$$;

-- DADetalleRdc: an RDC's detail rows, keyed by RDC and source.
CREATE FUNCTION sp_updateDetalleRdc("Cod_Rdc" int, "Cod_Fue" int, "Version" int, "Ruta_Origen" text,
    "Fec_Fue" timestamp, "Desc_Cam_Fue" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE detalle_rdc SET Version = "Version", Ruta_Origen = "Ruta_Origen", Fec_Fue = "Fec_Fue",
        Desc_Cam_Fue = "Desc_Cam_Fue"
    WHERE Cod_Rdc = "Cod_Rdc" AND Cod_Fue = "Cod_Fue"
$$;

CREATE FUNCTION sp_deleteDetalleRdc("Cod_Rdc" int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM detalle_rdc WHERE Cod_Rdc = "Cod_Rdc"
$$;

CREATE FUNCTION sp_ObtenerTodosDetalleRdc()
RETURNS SETOF detalle_rdc LANGUAGE sql AS $$
    SELECT * FROM detalle_rdc ORDER BY Cod_Rdc, Cod_Fue
$$;

CREATE FUNCTION sp_ObtenerUnoDetalleRdc("Cod_Rdc" int)
RETURNS SETOF detalle_rdc LANGUAGE sql AS $$
    SELECT * FROM detalle_rdc WHERE Cod_Rdc = "Cod_Rdc" ORDER BY Cod_Fue
$$;

-- DAContenidoRDC: the ten answers of a checklist number for an RDC; a stored pair is updated.
CREATE FUNCTION sp_InsertarContenidoRDC("Nro_Check" int, "Cod_RDC" int, "Rspta1" int, "Rspta2" int,
    "Rspta3" int, "Rspta4" int, "Rspta5" int, "Rspta6" int, "Rspta7" int, "Rspta8" int,
    "Rspta9" int, "Rspta10" int, "Estado" int, "usuario_creacion" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO contenido_rdc (Nro_Check, Cod_RDC, Rspta1, Rspta2, Rspta3, Rspta4, Rspta5, Rspta6,
        Rspta7, Rspta8, Rspta9, Rspta10, Estado, usuario_creacion, usuario_modificacion)
    VALUES ("Nro_Check", "Cod_RDC", "Rspta1", "Rspta2", "Rspta3", "Rspta4", "Rspta5", "Rspta6",
        "Rspta7", "Rspta8", "Rspta9", "Rspta10", "Estado", sp_InsertarContenidoRDC.usuario_creacion,
        sp_InsertarContenidoRDC.usuario_modificacion)
    ON CONFLICT (Nro_Check, Cod_RDC) DO UPDATE
    SET Rspta1 = EXCLUDED.Rspta1, Rspta2 = EXCLUDED.Rspta2, Rspta3 = EXCLUDED.Rspta3,
        Rspta4 = EXCLUDED.Rspta4, Rspta5 = EXCLUDED.Rspta5, Rspta6 = EXCLUDED.Rspta6,
        Rspta7 = EXCLUDED.Rspta7, Rspta8 = EXCLUDED.Rspta8, Rspta9 = EXCLUDED.Rspta9,
        Rspta10 = EXCLUDED.Rspta10, Estado = EXCLUDED.Estado,
        usuario_modificacion = EXCLUDED.usuario_modificacion
$$;

CREATE FUNCTION sp_Auditoria_ContenidoRDC("Nro_Check" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('contenido_rdc', "Nro_Check", sp_Auditoria_ContenidoRDC.usuario_modificacion)
$$;

-- Serves DARDC and DAContenidoRDC.
CREATE FUNCTION sp_ObtenerContenidoRDCPorCodRDC("CodRDC" int)
RETURNS SETOF contenido_rdc LANGUAGE sql AS $$
    SELECT * FROM contenido_rdc WHERE Cod_RDC = "CodRDC" ORDER BY Nro_Check
$$;
